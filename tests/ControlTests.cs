/*
 * Runs the editor controls through the text-screen stubs. The constructor builds a throwaway Unity
 * project, and each test draws frames and clicks controls by the number printed before them. Click
 * draws twice: once to read a control's number and once with the click. That only works while the
 * drawn rows stay the same between the two frames.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using Tellaren.Editor;
using UnityEngine;
using Xunit;

namespace Tellaren.Tests {
  // One class, so the tests that set the current directory never run in parallel.
  public class ControlTests : IDisposable {
    /// <summary>
    /// A fresh folder per test instance, so files and working directory never carry over between
    /// tests.
    /// </summary>
    readonly string project = Directory.CreateTempSubdirectory().FullName;

    public ControlTests() {
      // The two .meta files and the upper-case .CS extension give the filters something to drop or
      // match.
      foreach ( var file in new[] { "Scripts/Player.cs", "Scripts/Player.cs.meta", "Scripts/Editor/Tool.CS",
                                    "Scripts/notes.csv", "Scripts.meta", "Plugins/Native/lib.dll", "Art/logo.png" } ) {
        var path = Path.Combine( project, "Assets", file );
        Directory.CreateDirectory( Path.GetDirectoryName( path ) );
        File.WriteAllText( path, string.Empty );
      }
      // Relative asset paths and Application.dataPath resolve against the current directory, so it
      // must point at the project before any control is built.
      Directory.SetCurrentDirectory( project );
    }

    public void Dispose() {
      // Leaves the project folder before deleting it, so the working directory never points into a
      // removed folder.
      Directory.SetCurrentDirectory( Path.GetTempPath() );
      Directory.Delete( project, true );
    }

    // Draws one frame with the given action and gives what the screen showed.
    static string Frame( Action draw, int clicked = 0, bool alt = false, string text = null ) {
      // Setting a new Event restarts control numbering at 1 and clears GUI.changed and the line
      // depth.
      Event.current = new Event { clicked = clicked, alt = alt, text = text };
      var screen = new StringWriter();
      Console.SetOut( screen );
      draw();
      return screen.ToString();
    }

    // Draws a frame, finds the number of the control that the pattern's group captures, and clicks it.
    static string Click( Action draw, string pattern, bool alt = false, string text = null ) {
      // Group 1 must capture digits: with no match the value is empty and int.Parse throws, which
      // fails the test.
      var number = Regex.Match( Frame( draw ), pattern, RegexOptions.Multiline ).Groups[ 1 ].Value;
      return Frame( draw, int.Parse( number ), alt, text );
    }

    static AssetTreeViewItem Find( AssetTreeViewControl control, string path ) {
      // Single throws unless exactly one folder or file has the path.
      return control.Item.Folders.Concat( control.Item.Files ).Single( i => i.Path == path );
    }

    [Fact]
    public void AssetTreeDropsMetaFilesAndHidesWhatDoesNotMatch() {
      var control = new AssetTreeViewControl( "cs", "dll" );
      var screen = Frame( control.DrawLayout );

      Assert.DoesNotContain( control.Item.Files, f => f.Path.EndsWith( ".meta" ) );
      // Seven files are written and two are .meta files, leaving 5.
      Assert.Equal( 5, control.Item.Files.Count() );
      Assert.Contains( "[ ] Player", screen );
      Assert.Contains( "[ ] Tool", screen ); // the extension match ignores case
      Assert.Contains( "[ ] lib", screen );
      Assert.DoesNotContain( "notes", screen );
      Assert.DoesNotContain( "Art", screen );
      Assert.True( Find( control, "Assets/Art" ).Hide );
    }

    [Fact]
    public void TickingAFolderTicksItsFilesAndCountsTheVisibleOnes() {
      var control = new AssetTreeViewControl( "cs" );
      // A folder row is a toggle then a foldout, e.g. "4[ ] 5v Scripts", so group 1 is the
      // toggle's number.
      Click( control.DrawLayout, @"(\d+)\[ \] \d+v Scripts$" );

      Assert.True( Find( control, "Assets/Scripts/notes.csv" ).Checked );
      // notes.csv is ticked but hidden, so only Player.cs and Tool.CS count.
      Assert.Equal( 2, control.Count );
      Assert.Equal( new[] { "Assets/Scripts/Editor/Tool.CS", "Assets/Scripts/Player.cs" },
                    control.Item.CheckedFiles.Select( f => f.Path ).OrderBy( p => p, StringComparer.Ordinal ) );
    }

    [Fact]
    public void FolderIsTickedOnceAllItsVisibleChildrenAre() {
      var control = new AssetTreeViewControl( "cs" );
      Click( control.DrawLayout, @"(\d+)\[ \] Player$" );
      Assert.False( Find( control, "Assets/Scripts" ).Checked );

      Click( control.DrawLayout, @"(\d+)\[ \] Tool$" );
      Assert.True( Find( control, "Assets/Scripts" ).Checked );
      Assert.True( control.Item.Checked ); // the hidden Plugins and Art folders do not block it

      Click( control.DrawLayout, @"(\d+)\[x\] Player$" );
      Assert.False( Find( control, "Assets/Scripts" ).Checked );
    }

    [Fact]
    public void FoldingWithAltSetsEveryNestedFolderAndGroup() {
      var control = new AssetTreeViewControl();
      // Folders start expanded here, so Alt collapses Plugins and Native together.
      Click( control.DrawLayout, @"(\d+)v Plugins$", alt: true );
      Assert.False( Find( control, "Assets/Plugins/Native" ).Expanded );

      // A plain click changes only the clicked folder, so Native keeps the collapsed state from
      // the Alt click.
      Click( control.DrawLayout, @"(\d+)> Plugins$" );
      Assert.True( Find( control, "Assets/Plugins" ).Expanded );
      Assert.False( Find( control, "Assets/Plugins/Native" ).Expanded );

      var inner = new TreeViewItem( "Inner", new TreeViewItem( "Leaf" ) );
      var tree = new TreeViewControl( new TreeViewItem( "Outer", inner ) );
      Click( tree.DrawLayout, @"(\d+)> Outer$", alt: true );
      Assert.True( inner.Expanded );
    }

    [Fact]
    public void TickingAGroupTicksItsDescendantsAndAllLeavesTickTheGroup() {
      var fruit = new TreeViewItem( "Fruit", new TreeViewItem( "Apple" ), new TreeViewItem( "Pear" ) );
      var veg = new TreeViewItem( "Veg", new TreeViewItem( "Kale" ) );
      var all = new TreeViewItem( "All", fruit, veg );
      var tree = new TreeViewControl( all );
      // Groups start collapsed, so All and Veg are opened first to draw Fruit's and Kale's rows.
      Click( tree.DrawLayout, @"(\d+)> All$" );
      Click( tree.DrawLayout, @"(\d+)> Veg$" );

      // Fruit stays collapsed: ticking it still ticks Apple and Pear, which are not drawn.
      Click( tree.DrawLayout, @"(\d+)\[ \] \d+> Fruit$" );
      Assert.All( fruit.items, i => Assert.True( i.Checked ) );
      Assert.False( all.Checked );

      Click( tree.DrawLayout, @"(\d+)\[ \] Kale$" );
      Assert.True( veg.Checked );
      Assert.True( all.Checked );
    }

    [Fact]
    public void TagListAddsTypedAndSuggestedSymbolsOnceAndRemovesThem() {
      var tags = new TagList();
      tags.availableTags.Add( "DEBUG" );
      // With the text field still empty, the add button adds nothing.
      Click( tags.DrawLayout, @"(\d+)\(\+\)" );
      Assert.Empty( tags.Values );

      Click( tags.DrawLayout, "(\\d+)\"", text: "BETA" );
      Click( tags.DrawLayout, @"(\d+)\(\+\)" );
      // The second add of the same text leaves one BETA.
      Click( tags.DrawLayout, @"(\d+)\(\+\)" );
      Click( tags.DrawLayout, @"(\d+)\(DEBUG\)" );
      Assert.Equal( new[] { "BETA", "DEBUG" }, tags.Values );

      Click( tags.DrawLayout, @"BETA (\d+)\(x\)" );
      Assert.Equal( new[] { "DEBUG" }, tags.Values );
    }

    [Fact]
    public void BrowserListAddsAPickedDllOnceAndRemovesIt() {
      var dlls = new BrowserList();
      // Both lines name the same file, one with "./"; the empty third line is a cancelled dialog.
      Console.SetIn( new StringReader( "Assets/Plugins/Native/lib.dll\n./Assets/Plugins/Native/lib.dll\n\n" ) );
      Click( dlls.DrawLayout, @"(\d+)\(\+\)" );
      Click( dlls.DrawLayout, @"(\d+)\(\+\)" );
      Click( dlls.DrawLayout, @"(\d+)\(\+\)" );
      Assert.Equal( new[] { Path.Combine( project, "Assets/Plugins/Native/lib.dll" ) }, dlls.Values );

      // Control 1 is the remove button of the only entry.
      var screen = Frame( () => { dlls.DrawLayout(); GUILayout.Label( "after" ); }, clicked: 1 );
      Assert.Empty( dlls.Values );
      Assert.EndsWith( "\nafter\n", screen ); // the removal closes its layout groups
    }
  }
}
