// Stand-in for Unity's UnityEditor API, not Unity: only the members src/ calls. Assets are the files
// and folders below the current directory, taken as the Unity project's root.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

using Object = UnityEngine.Object;

namespace UnityEditor {
  public static class AssetDatabase {
    /// <summary>Null for a path that does not exist and for .meta files, which are never assets.</summary>
    public static Object LoadAssetAtPath( string assetPath, Type type ) {
      if ( assetPath.EndsWith( ".meta" ) ) {
        return null;
      }

      if ( Directory.Exists( assetPath ) ) {
        return new Object { name = Path.GetFileName( assetPath.TrimEnd( '/' ) ), path = assetPath };
      }

      if ( File.Exists( assetPath ) ) {
        return new Object { name = Path.GetFileNameWithoutExtension( assetPath ), path = assetPath };
      }

      return null;
    }

    public static string GetAssetPath( Object asset ) {
      return asset.path;
    }

    /// <summary>A blank icon: the stand-in has no art.</summary>
    public static Texture GetCachedIcon( string path ) {
      return new Texture();
    }
  }

  public static class EditorGUI {
    static readonly Stack<bool> changeChecks = new Stack<bool>();

    public static int indentLevel {
      get { return TextScreen.indent; }
      set { TextScreen.indent = value; }
    }

    public static void BeginChangeCheck() {
      changeChecks.Push( GUI.changed );
      GUI.changed = false;
    }

    /// <summary>Leaves GUI.changed set if it was set before the check began, so outer checks see it.</summary>
    public static bool EndChangeCheck() {
      var changed = GUI.changed;
      GUI.changed |= changeChecks.Pop();
      return changed;
    }
  }

  public static class EditorGUILayout {
    public static bool ToggleLeft( GUIContent label, bool value, GUIStyle labelStyle = null ) {
      return TextScreen.Control( value, !value, v => TextScreen.Tick( v, label ) );
    }

    public static bool Foldout( bool foldout, GUIContent content ) {
      return TextScreen.Control( foldout, !foldout, v => ( v ? "v " : "> " ) + content.text );
    }
  }

  public static class EditorStyles {
    public static GUIStyle miniLabel = new GUIStyle();
    public static GUIStyle miniButton = new GUIStyle();
  }

  public static class EditorUtility {
    /// <summary>
    /// The stand-in's file dialog: reads the picked path as a line from standard input; an empty line
    /// or the end of input is a cancel and gives an empty string.
    /// </summary>
    public static string OpenFilePanel( string title, string directory, string extension ) {
      Console.WriteLine( title + " (" + directory + ", *." + extension + "), path:" );
      return Console.ReadLine() ?? string.Empty;
    }
  }
}
