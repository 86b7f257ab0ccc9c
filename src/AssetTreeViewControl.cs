/*
 * Builds a checkable tree of the project's Assets folder, optionally hiding files whose extension
 * is not in a given list. It also hides folders with no visible files beneath them. Each draw
 * delegates to the root item and refreshes Count from the visible checked files.
 */
using System.Linq;

using UnityEditor;
using UnityEngine;

using System.Text.RegularExpressions;

namespace Tellaren.Editor {
  internal class AssetTreeViewControl {
    public AssetTreeViewControl() {
      Item = new AssetTreeViewItem( AssetDatabase.LoadAssetAtPath( "Assets", typeof( Object ) ) );
    }

    public AssetTreeViewControl( params string[] extensions ) : this() {
      if ( extensions != null ) {
        // Extensions are joined into one alternation pattern, e.g. "cs","dll" gives "^\.(cs|dll)$"; the
        // match is anchored, so only a file's whole extension passes.
        var regex = "^\\.(" + extensions.Aggregate( ( current, e ) => current + "|" + e ) + ")$";

        foreach ( var file in Item.Files ) {
          // GetExtension keeps the leading dot and the match ignores case, so "Foo.CS" gives ".CS"
          // and passes for "cs". A null extension becomes empty, which never matches.
          file.Hide = !Regex.IsMatch( System.IO.Path.GetExtension( file.Path ) ?? string.Empty, regex, RegexOptions.IgnoreCase );
        }

        foreach ( var folder in Item.Folders ) {
          // Files recurses through subfolders, so a folder stays visible if any file anywhere
          // below it passes.
          folder.Hide = !folder.Files.Any() || folder.Files.All( f => f.Hide );
        }
      }
    }

    public AssetTreeViewItem Item
    { get; protected set; }
    public int Count
    { get; private set; }

    public void DrawLayout() {
      EditorGUI.BeginChangeCheck();

      Item.DrawLayout();

      if ( EditorGUI.EndChangeCheck() ) {
        // Count is recomputed only when some control changed during this draw, not on every
        // repaint.
        Count = Item.CheckedFiles.Count();
      }
    }
  }
}
