/*
 * Holds one TreeViewItem and forwards drawing to it; subclasses may assign Item themselves.
 */
using UnityEngine;

namespace Tellaren.Editor {
  internal class TreeViewControl {
    public TreeViewControl( TreeViewItem item ) {
      Item = item;
    }

    protected TreeViewControl() {}

    public TreeViewItem Item
    { get; protected set; }

    public void DrawLayout() {
      Item.DrawLayout();
    }
  }
}
