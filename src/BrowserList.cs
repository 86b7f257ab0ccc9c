/*
 * Keeps a list of absolute paths to DLL files chosen through a file dialog. Each entry is drawn as
 * a row with a remove button, followed by a "+" button that opens the dialog. The selected path is
 * normalized and skipped if already present, so entries stay unique. Values exposes the live list
 * to callers.
 */
using System.Collections.Generic;

using UnityEditor;
using UnityEngine;
using System.IO;

namespace Tellaren.Editor {
  internal class BrowserList {
    public BrowserList() {}

    readonly List<string> values = new List<string>();

    public IEnumerable<string> Values {
      get {
        return values;
      }
    }

    public void DrawLayout() {
      if ( values.Count > 0 ) {
        GUILayout.BeginVertical();

        for ( int i = 0; i < values.Count; i++ ) {
          var current = values[ i ];

          GUILayout.BeginHorizontal( GUI.skin.box );

          GUILayout.Label( current, EditorStyles.miniLabel, GUILayout.ExpandWidth( true ) );

          GUILayout.FlexibleSpace();

          if ( GUILayout.Button( "x", EditorStyles.miniButton ) ) {
            // Remove drops the first equal string; since Add rejects duplicates, that is the only
            // one.
            values.Remove( current );
            // Returning right after removal keeps the list from being indexed after it shrank; the
            // open layout groups are closed first.
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            return;
          }

          GUILayout.EndHorizontal();
        }

        GUILayout.EndVertical();
      }

      GUILayout.BeginHorizontal();

      GUILayout.FlexibleSpace();
      if ( GUILayout.Button( "+", EditorStyles.miniButton ) ) {
        // OpenFilePanel returns an empty string when the dialog is cancelled, which the next check
        // filters out.
        var path = EditorUtility.OpenFilePanel( "Browse DLL reference", "Assets/", "dll" );

        if ( !string.IsNullOrEmpty( path ) ) {
          // Normalized before the Contains check so the stored form and the comparison use the
          // same absolute path.
          var full = Path.GetFullPath( path );

          if ( !values.Contains( full ) ) {
            values.Add( full );
          }
        }
      }
      GUILayout.Space( 2 );

      GUILayout.EndHorizontal();
    }
  }
}
