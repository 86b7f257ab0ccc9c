/*
 * Draws a tree of checkable, foldable entries with Unity's editor layout GUI. Each node keeps its
 * children in items, and DrawLayout recurses through them: leaves are drawn as left-aligned
 * toggles, and nodes with children as a toggle plus a foldout. Ticking a parent's toggle copies
 * its state to every descendant. An edit among an expanded node's children sets the parent checked
 * only if all its direct children are checked.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEditor;
using UnityEngine;

namespace Tellaren.Editor
{
    internal class TreeViewItem
    {
        public TreeViewItem(string name, params TreeViewItem[] items)
        {
            Name = name;
            if (items != null) {
                this.items.AddRange(items);
            }
        }

        protected TreeViewItem()
        {
        }

        public bool Checked
        {
            get;
            protected set;
        }

        public bool Expanded
        {
            get;
            set;
        }

        public string Name
        {
            get;
            protected set;
        }

        public virtual GUIContent Header
        {
            get
            {
                return new GUIContent(Name);
            }
        }

        /// <summary>
        /// Enumerates every descendant depth-first, each node before its own subtree, not just the
        /// direct children in items.
        /// </summary>
        public IEnumerable<TreeViewItem> Children
        {
            get
            {
                foreach (var i in items) {
                    yield return i;
                    if (items.Count > 0) {
                        foreach (var c in i.Children) {
                            yield return c;
                        }
                    }
                }
            }
        }

        public readonly List<TreeViewItem> items = new List<TreeViewItem>();

        public void DrawLayout()
        {
            if (items.Count > 0) {
                DrawFoldOut();
                if (Expanded) {
                    GUILayout.BeginVertical();
                    EditorGUI.indentLevel++;
                    EditorGUI.BeginChangeCheck();
                    foreach (var itm in items) {
                        itm.DrawLayout();
                    }
                    // The change check wraps the whole child loop, so an edit anywhere below this
                    // node re-evaluates it; nested nodes update first, then report upward.
                    if (EditorGUI.EndChangeCheck()) {
                        // Only direct children are tested, and this branch runs only when items is
                        // non-empty.
                        Checked = items.TrueForAll(i => i.Checked);
                    }
                    EditorGUI.indentLevel--;
                    GUILayout.EndVertical();
                }
            }
            else {
                GUILayout.BeginHorizontal();
                Checked = EditorGUILayout.ToggleLeft(Header, Checked, EditorStyles.miniLabel);
                GUILayout.EndHorizontal();
            }
        }
        void DrawFoldOut()
        {
            GUILayout.BeginHorizontal();
            EditorGUI.BeginChangeCheck();
            Checked = GUILayout.Toggle(Checked, GUIContent.none, GUILayout.ExpandWidth(false));
            if (EditorGUI.EndChangeCheck()) {
                foreach (var c in Children) {
                    c.Checked = Checked;
                }
            }
            EditorGUI.BeginChangeCheck();
            Expanded = EditorGUILayout.Foldout(Expanded, Header);
            // Alt-clicking the foldout also expands or collapses every descendant that has
            // children; leaves are skipped because they draw no foldout.
            if (EditorGUI.EndChangeCheck() && Event.current.alt) {
                foreach (var c in Children.Where(c => c.items.Count > 0)) {
                    c.Expanded = Expanded;
                }
            }
            GUILayout.EndHorizontal();
        }
    }
}
