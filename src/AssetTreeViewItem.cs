/*
 * Mirrors the project folders on disk as a tree of items, built recursively at construction, and
 * draws it as toggles with foldouts. Files are leaves with their own toggle. A folder's toggle
 * pushes its value to all descendants, and its foldout can be applied to every subfolder by
 * holding Alt. After its visible children change, a folder recomputes its own checked state. Hide
 * removes an item and its whole subtree from drawing and from CheckedFiles.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEditor;
using UnityEngine;

namespace Tellaren.Editor {
  internal class AssetTreeViewItem {
    /// <summary>
    /// Direct children only, filled once by AddAssets. Deeper levels live in each child's own list.
    /// </summary>
    public readonly List<AssetTreeViewItem> items = new List<AssetTreeViewItem>();
    public  Object                          asset;

    public AssetTreeViewItem( Object asset ) {
      this.asset = asset;

      // Path is project-relative, and IsFolder and AddAssets pass it to System.IO, so it resolves
      // against the process's working directory.
      Path = AssetDatabase.GetAssetPath( asset );

      AddAssets();
    }

    public bool Checked
    { get; protected set; }
    public bool Expanded
    { get; set; }
    public string Path
    { get; protected set; }
    public bool Hide
    { get; set; }

    /// <summary>
    /// Depth-first walk that yields only leaf files. Folders themselves are never yielded.
    /// </summary>
    public IEnumerable<AssetTreeViewItem> Files {
      get {
        foreach ( var item in items ) {
          if ( item.IsFolder ) {
            foreach ( var child in item.Files ) {
              yield return child;
            }
          } else {
            yield return item;
          }
        }
      }
    }

    /// <summary>
    /// Pre-order walk: each folder comes before its own subfolders, and this item is not included.
    /// </summary>
    public IEnumerable<AssetTreeViewItem> Folders {
      get {
        foreach ( var item in items ) {
          if ( item.IsFolder ) {
            yield return item;

            foreach ( var child in item.Folders ) {
              yield return child;
            }
          }
        }
      }
    }

    public void DrawLayout() {
      if ( Hide ) {
        return;
      }

      if ( IsFolder ) {
        DrawFoldOut();

        if ( Expanded ) {
          GUILayout.BeginVertical();
          EditorGUI.indentLevel++;

          EditorGUI.BeginChangeCheck();

          foreach ( var item in items ) {
            item.DrawLayout();
          }

          if ( EditorGUI.EndChangeCheck() ) {
            // Hidden children count as checked. For example, children A checked and B hidden gives
            // true, while A unchecked gives false. This runs only while the folder is expanded.
            Checked = items.TrueForAll( i => i.Checked || i.Hide );
          }

          EditorGUI.indentLevel--;
          GUILayout.EndVertical();
        }
      } else {
        GUILayout.BeginHorizontal();
        GUILayout.Space( 24 );

        Checked = EditorGUILayout.ToggleLeft( Header, Checked );

        GUILayout.EndHorizontal();
      }
    }

    void DrawFoldOut() {
      GUILayout.BeginHorizontal();

      EditorGUI.BeginChangeCheck();

      Checked = GUILayout.Toggle( Checked, GUIContent.none, GUILayout.ExpandWidth( false ) );

      if ( EditorGUI.EndChangeCheck() ) {
        // Propagates to every descendant, hidden ones included, so hidden files keep the folder's
        // value if they are shown later.
        foreach ( var item in Files.Concat( Folders ) ) {
          item.Checked = Checked;
        }
      }

      EditorGUI.BeginChangeCheck();

      Expanded = EditorGUILayout.Foldout( Expanded, Header );

      // A plain click expands or collapses only this folder. With Alt held, every descendant
      // folder takes the same state.
      if ( EditorGUI.EndChangeCheck() && Event.current.alt ) {
        foreach ( var i in Folders ) {
          i.Expanded = Expanded;
        }
      }

      GUILayout.EndHorizontal();
    }

    /// <summary>
    /// A hidden item cuts off its whole subtree. Only checked leaf files are yielded; a folder's
    /// own Checked is never consulted here.
    /// </summary>
    public IEnumerable<AssetTreeViewItem> CheckedFiles {
      get {
        if ( Hide ) {
          yield break;
        }

        if ( IsFolder ) {
          foreach ( var item in items ) {
            foreach ( var checkedItem in item.CheckedFiles ) {
              yield return checkedItem;
            }
          }
        } else if ( Checked ) {
          yield return this;
        }
      }
    }

    public GUIContent Header {
      get {
        return new GUIContent( asset.name, AssetDatabase.GetCachedIcon( Path ) );
      }
    }

    protected void AddAssets() {
      if ( System.IO.Directory.Exists( Path ) ) {
        var files = System.IO.Directory.GetFiles( Path );
        var directories = System.IO.Directory.GetDirectories( Path );

        foreach ( var item in files.Concat( directories ) ) {
          // Converts backslashes so AssetDatabase can resolve the path, e.g. "Assets\Scripts\A.cs"
          // becomes "Assets/Scripts/A.cs".
          var name = item.Replace( Application.dataPath, string.Empty ).Replace( '\\', '/' );

          var obj = AssetDatabase.LoadAssetAtPath( name, typeof( Object ) );

          // Entries that load no asset are skipped, so they never appear in the tree.
          if ( obj ) {
            items.Add( new AssetTreeViewItem( obj ) );
          }
        }

        // Only directories reach this, so folders start expanded and files keep the default false.
        Expanded = true;
      }
    }

    public bool IsFolder {
      get {
        // Queried from disk on each call rather than cached.
        return System.IO.Directory.Exists( Path );
      }
    }
  }
}
