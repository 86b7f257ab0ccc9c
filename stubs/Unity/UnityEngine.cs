// Stand-in for Unity's UnityEngine API, not Unity: only the members src/ calls. Each frame is drawn
// to the console as text, and the user's action for the frame comes in through Event.current.
using System;

namespace UnityEngine {
  public class Object {
    public string name;
    internal string path;

    public static implicit operator bool( Object obj ) {
      return (object)obj != null;
    }
  }

  public class Texture : Object {}

  public class GUIContent {
    public static GUIContent none = new GUIContent( string.Empty );

    public string text;

    /// <summary>The image is dropped: the text screen shows no art.</summary>
    public GUIContent( string text, Texture image = null ) {
      this.text = text;
    }
  }

  public class GUIStyle {}

  public class GUISkin {
    public GUIStyle box = new GUIStyle();
  }

  public class GUILayoutOption {}

  public static class GUI {
    public static GUISkin skin = new GUISkin();
    public static bool changed;
  }

  /// <summary>
  /// The frame's one user action: the host sets a new one for each frame, and numbering starts again.
  /// </summary>
  public class Event {
    static Event frame = new Event();

    public static Event current {
      get { return frame; }
      set { frame = value; TextScreen.NewFrame(); }
    }

    public bool alt;
    /// <summary>Number of the control clicked this frame, 0 for none.</summary>
    public int clicked;
    /// <summary>Text typed into the clicked control, null for none.</summary>
    public string text;

    internal int controls;
  }

  /// <summary>
  /// Writes a line for each outermost horizontal group, or for a control outside one, indented by
  /// EditorGUI.indentLevel.
  /// </summary>
  internal static class TextScreen {
    internal static int indent;
    static int depth;
    static string line;

    internal static void NewFrame() {
      depth = 0;
      GUI.changed = false;
    }

    internal static void Begin() {
      if ( depth++ == 0 ) {
        line = new string( ' ', 2 * indent );
      }
    }

    internal static void End() {
      if ( --depth == 0 ) {
        Console.WriteLine( line.TrimEnd() );
      }
    }

    internal static void Put( string text ) {
      Begin();
      line += text.TrimEnd() + " ";
      End();
    }

    /// <summary>
    /// Numbers the next interactive control, answers with changedTo where the frame's click is on it,
    /// and shows the control with its number and the state it answers.
    /// </summary>
    internal static T Control<T>( T given, T changedTo, Func<T, string> show ) {
      var number = ++Event.current.controls;
      var value = Event.current.clicked == number ? changedTo : given;

      if ( !Equals( value, given ) ) {
        GUI.changed = true;
      }

      Put( number + show( value ) );
      return value;
    }

    internal static string Tick( bool value, GUIContent label ) {
      return ( value ? "[x] " : "[ ] " ) + label.text;
    }
  }

  public static class GUILayout {
    public static void BeginVertical() {}

    public static void EndVertical() {}

    public static void BeginHorizontal( GUIStyle style = null ) {
      TextScreen.Begin();
    }

    public static void EndHorizontal() {
      TextScreen.End();
    }

    public static void Space( float pixels ) {}

    public static void FlexibleSpace() {}

    public static void Label( string text, GUIStyle style = null, params GUILayoutOption[] options ) {
      TextScreen.Put( text );
    }

    public static bool Button( string text, GUIStyle style, params GUILayoutOption[] options ) {
      return TextScreen.Control( false, true, v => "(" + text + ")" );
    }

    public static bool Toggle( bool value, GUIContent content, params GUILayoutOption[] options ) {
      return TextScreen.Control( value, !value, v => TextScreen.Tick( v, content ) );
    }

    public static string TextField( string text, params GUILayoutOption[] options ) {
      return TextScreen.Control( text, Event.current.text ?? text, v => "\"" + v + "\"" );
    }

    public static GUILayoutOption ExpandWidth( bool expand ) {
      return new GUILayoutOption();
    }

    public static GUILayoutOption MinWidth( float width ) {
      return new GUILayoutOption();
    }
  }

  public static class Mathf {
    public static int CeilToInt( float f ) {
      return (int)Math.Ceiling( f );
    }
  }

  public static class Application {
    /// <summary>The Assets folder of the current directory, taken as the Unity project's root.</summary>
    public static string dataPath {
      get { return System.IO.Path.GetFullPath( "Assets" ); }
    }
  }
}
