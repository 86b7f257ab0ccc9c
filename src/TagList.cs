/*
 * Editor widget for a list of unique strings. Current values are drawn as chips in rows of four,
 * each with a remove button. A text field with a "+" button adds typed input. Below that, a grid
 * of buttons built from availableTags adds a suggestion with one click. Values hides empty
 * strings, and the typed input persists across redraws.
 */
using System.Linq;
using System.Collections.Generic;

using UnityEditor;
using UnityEngine;

namespace Tellaren.Editor {
  internal class TagList {
    public TagList() {}

    /// <summary>
    /// Supplied by the caller and only read here; its entries are offered as one-click suggestions.
    /// </summary>
    public List<string> availableTags = new List<string>();

    readonly List<string> values = new List<string>();

    /// <summary>
    /// Kept between frames and not cleared after adding, so the typed text stays in the field.
    /// </summary>
    string input = string.Empty;

    public IEnumerable<string> Values {
      get {
        // Deferred query, so each enumeration reflects the list as it is at that moment.
        return from v in values where !string.IsNullOrEmpty( v ) select v;
      }
    }

    /// <summary>
    /// Cells per row for both the values grid and the suggestions grid.
    /// </summary>
    const int limit = 4;
    public void DrawLayout() {
      if ( values.Count > 0 ) {
        // Row count is the ceiling of count over four, e.g. 9 values give 3 rows, the last holding
        // only index 8 (i=0, j=2).
        for ( int j = 0; j < Mathf.CeilToInt( (float)values.Count / limit ); j++ ) {
          GUILayout.BeginHorizontal();

          for ( int i = 0; i < limit; i++ ) {
            int index = i + j * limit;

            if ( index < values.Count ) {
              string current = values[ index ];

              GUILayout.BeginHorizontal( GUI.skin.box );

              GUILayout.Label( current, EditorStyles.miniLabel );

              if ( GUILayout.Button( "x", EditorStyles.miniButton, GUILayout.ExpandWidth( false ) ) ) {
                values.Remove( current );
                // Stops drawing after a removal so stale indices are not used this frame, closing
                // the open layout groups first.
                GUILayout.EndHorizontal();
                GUILayout.EndHorizontal();
                return;
              }

              GUILayout.EndHorizontal();
            }
          }

          GUILayout.EndHorizontal();
        }
      }

      GUILayout.BeginHorizontal();

      GUILayout.FlexibleSpace();
      input = GUILayout.TextField( input, GUILayout.MinWidth( 180 ) );
      // The button is evaluated first so it is drawn every frame regardless of input. Empty or
      // duplicate text then makes the click do nothing.
      if ( GUILayout.Button( "+", EditorStyles.miniButton ) && !string.IsNullOrEmpty( input ) && !values.Contains( input ) ) {
        values.Add( input );
      }
      GUILayout.Space( 2 );

      GUILayout.EndHorizontal();

      if ( availableTags.Count > 0 ) {
        GUILayout.Label( "Symbols found in scripts:" );

        for ( int j = 0; j < Mathf.CeilToInt( (float)availableTags.Count / limit ); j++ ) {
          GUILayout.BeginHorizontal();

          for ( int i = 0; i < limit; i++ ) {
            int index = i + j * limit;

            if ( index < availableTags.Count ) {
              GUILayout.BeginHorizontal();

              var t = availableTags[ index ];

              // Each suggestion is drawn every frame, including ones already added; clicking one
              // of those changes nothing because of the Contains check.
              if ( GUILayout.Button( t, EditorStyles.miniButton ) && !string.IsNullOrEmpty( t ) && !values.Contains( t ) ) {
                values.Add( t );
              }

              GUILayout.EndHorizontal();
            }
          }

          GUILayout.EndHorizontal();
        }
      }
    }
  }
}
