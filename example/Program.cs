// The host's part, as an editor window's OnGUI does it: creates the four controls and draws them each
// frame. Run it in the folder of a Unity project (the current directory holds Assets/); the arguments
// are the extensions the asset tree shows. Each line typed is the next frame's action: "N" clicks
// control N, "alt N" clicks it with Alt held, "N text" types text into it; an empty line redraws.
using System;
using System.Text.RegularExpressions;

using Tellaren.Editor;
using UnityEngine;

namespace Tellaren.Example {
  static class Program {
    static void Main( string[] args ) {
      var assets = args.Length > 0 ? new AssetTreeViewControl( args ) : new AssetTreeViewControl();
      var platforms = new TreeViewControl( new TreeViewItem( "Platforms",
        new TreeViewItem( "Desktop", new TreeViewItem( "Windows" ), new TreeViewItem( "Linux" ) ),
        new TreeViewItem( "Mobile", new TreeViewItem( "Android" ),
          new TreeViewItem( "Apple", new TreeViewItem( "iPhone" ), new TreeViewItem( "iPad" ) ) ) ) );
      var tags = new TagList();
      tags.availableTags.AddRange( new[] { "DEBUG", "TRACE", "UNITY_EDITOR" } );
      var dlls = new BrowserList();

      for ( var line = string.Empty; line != null; line = Console.ReadLine() ) {
        var action = Regex.Match( line, @"^(alt )?(\d+)(?: (.*))?$" );
        Event.current = new Event {
          alt = action.Groups[ 1 ].Success,
          clicked = action.Success ? int.Parse( action.Groups[ 2 ].Value ) : 0,
          text = action.Groups[ 3 ].Success ? action.Groups[ 3 ].Value : null
        };

        GUILayout.Label( "== Assets ==" );
        assets.DrawLayout();
        GUILayout.Label( "== Platforms ==" );
        platforms.DrawLayout();
        GUILayout.Label( "== Symbols ==" );
        tags.DrawLayout();
        GUILayout.Label( "== DLL references ==" );
        dlls.DrawLayout();

        Console.WriteLine( "Count: " + assets.Count );
        foreach ( var file in assets.Item.CheckedFiles ) {
          Console.WriteLine( "Checked: " + file.Path );
        }
        Console.WriteLine( "Symbols: " + string.Join( ", ", tags.Values ) );
        Console.WriteLine( "DLLs: " + string.Join( ", ", dlls.Values ) );
      }
    }
  }
}
