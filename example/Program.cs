// The host's part: loads scene 0, runs frames at a fixed step and turns typed commands into the
// player's input; after each command it prints the screen as text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    /// <summary>
    /// Game time per frame. Every command advances at least one frame of this length, and Wait
    /// counts whole frames of it.
    /// </summary>
    public const float Step = 0.02f;
    /// <summary>
    /// The cell pressed by the last down. Up sends its pointer-up here and then clears it, so an up
    /// with no down before it does nothing.
    /// </summary>
    static GameObject pressed;

    const string Help = @"commands:
  buttons                 every button of the scene and the handler it calls
  click NAME              press a button (level buttons as MAP/LEVEL, e.g. 5/1)
  down CELL | enter CELL | up | drag CELL CELL ...   pointer on board cell row*N+column
  swipe DX DY             a drag on the level panel
  wait SECONDS            let game time pass
  send OBJECT METHOD [ARG]  a native answer (UnitySendMessage)
  gui LABEL               press an OnGUI button
  scene NAME|INDEX        load a scene
  pause | resume | quit";

    public static void Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // Arguments are read as flag and value pairs. An unknown flag is skipped together with its
        // value, and a last flag with no value is ignored.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            switch (args[i])
            {
                case "--screen":
                    // "--screen 800x600" gives width 800 and height 600. A value without an x, or
                    // with a non-number, throws here before any scene loads.
                    string[] size = args[i + 1].Split('x');
                    Screen.width = int.Parse(size[0]);
                    Screen.height = int.Parse(size[1]);
                    break;
                case "--language":
                    Application.systemLanguage = Enum.Parse<SystemLanguage>(args[i + 1]);
                    break;
                case "--prefs":
                    PlayerPrefs.filePath = args[i + 1];
                    break;
            }
        }
        Start();
        Console.WriteLine(ScreenText());
        string line;
        // Runs until input ends, then sends the application-quit event here. The quit command
        // sends that event itself and returns early, so it is never sent twice.
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Run(line)) return;
            Console.WriteLine(ScreenText());
        }
        Engine.ApplicationQuit();
    }

    public static void Start()
    {
        // Register only takes effect once, so calling Start again does not add the scenes twice.
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame(Step);
    }

    public static void Wait(float seconds)
    {
        // At least one frame always runs, even for zero or negative seconds. The half-step margin
        // absorbs float error: from time 1.0, wait 0.1 ends at 1.1, and the loop stops once time
        // reaches 1.09, after five frames rather than a sixth caused by rounding.
        float end = Time.time + seconds;
        do Engine.Frame(Step); while (Time.time < end - Step / 2);
    }

    // Runs one command and at least one frame; false after quit.
    public static bool Run(string line)
    {
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        // rest keeps everything after the first word with its inner spaces, for button labels and
        // scene names, while w splits on spaces and drops empty entries.
        string rest = line.Trim().Substring(w[0].Length).Trim();
        try
        {
            switch (w[0])
            {
                case "help": Console.WriteLine(Help); break;
                case "buttons": Console.WriteLine(ButtonList()); break;
                case "click":
                    // Matches the first active button, in hierarchy order, whose label equals
                    // rest, so a level button is clicked as 5/1.
                    Button button = Buttons().FirstOrDefault(b => Label(b.transform) == rest);
                    if (button == null) Console.WriteLine("no button " + rest);
                    else button.onClick.Invoke();
                    break;
                case "down": Down(int.Parse(w[1])); break;
                case "enter": Enter(int.Parse(w[1])); break;
                case "up": Up(); break;
                case "drag":
                    Down(int.Parse(w[1]));
                    // drag 0 1 6 presses cell 0, enters cells 1 and 6 in that order and releases
                    // on cell 0, all within one frame.
                    foreach (string cell in w.Skip(2)) Enter(int.Parse(cell));
                    Up();
                    break;
                case "swipe": Swipe(float.Parse(w[1]), float.Parse(w[2])); break;
                // Wait has already run its frames, so this returns before the extra frame below.
                case "wait": Wait(float.Parse(w[1])); return true;
                case "send":
                    GameObject target = GameObject.Find(w[1]);
                    if (target == null) Console.WriteLine("no object " + w[1]);
                    else target.SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : "");
                    break;
                case "gui": GUI.pressed = rest; break;
                case "scene":
                    // A number loads by build index, and anything else loads by name.
                    if (int.TryParse(rest, out int index)) SceneManager.LoadScene(index);
                    else SceneManager.LoadScene(rest);
                    break;
                case "pause": Engine.ApplicationPause(true); break;
                case "resume": Engine.ApplicationPause(false); break;
                case "quit":
                    Engine.ApplicationQuit();
                    // Returns without a frame, and Main then returns without sending quit again.
                    return false;
                default: Console.WriteLine("unknown command; type help"); break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            Console.WriteLine("bad command: " + e.Message);
        }
        // Runs after every command, including unknown and bad ones.
        Engine.Frame(Step);
        return true;
    }

    /// <summary>
    /// Walks the scene roots depth-first, so results come in hierarchy order, and takes at most one
    /// component per object.
    /// </summary>
    static IEnumerable<T> All<T>() where T : Component
    {
        var found = new List<T>();
        foreach (var root in Engine.Roots) Collect(root.transform, found);
        return found;
    }

    static void Collect<T>(Transform t, List<T> found) where T : Component
    {
        // An inactive object hides its whole subtree, since activeInHierarchy is false below it
        // too.
        if (!t.gameObject.activeInHierarchy) return;
        T c = t.GetComponent<T>();
        if (c != null) found.Add(c);
        for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), found);
    }

    static IEnumerable<Button> Buttons() { return All<Button>(); }

    // A level button is named by its map and level: "5/1".
    static string Label(Transform t)
    {
        // Only a parent whose name is a whole number adds the prefix: a button named 1 under
        // object 5 gives "5/1", and any other button keeps its own name.
        return t.parent != null && int.TryParse(t.parent.name, out _) ? t.parent.name + "/" + t.name : t.name;
    }

    static string ButtonList()
    {
        var sb = new StringBuilder();
        foreach (var b in Buttons())
        {
            sb.Append(Label(b.transform));
            for (int i = 0; i < b.transform.childCount; i++)
            {
                Transform child = b.transform.GetChild(i);
                // Active children other than the text label are shown with a +, such as +Passed or
                // +Mute.
                if (child.gameObject.activeSelf && child.GetComponent<Text>() == null) sb.Append(" +" + child.name);
            }
            for (int i = 0; i < b.onClick.GetPersistentEventCount(); i++)
            {
                sb.Append(" -> " + b.onClick.GetPersistentTarget(i).GetType().Name + "." + b.onClick.GetPersistentMethodName(i));
            }
            sb.AppendLine();
        }
        // Labels drawn by OnGUI buttons, which the gui command presses.
        foreach (string label in GUI.drawn) sb.AppendLine("gui " + label);
        return sb.ToString().TrimEnd();
    }

    static GameObject Cell(int index)
    {
        // The index is row*N+column into the game board's cell list. The pointer is moved onto the
        // cell first, so a handler reading Input.mousePosition sees that cell.
        GameObject cell = GameManagerLLK.gameManagerInstace.gamePanel.geZiList[index].gameObject;
        Input.mousePosition = cell.transform.position;
        return cell;
    }

    static void Down(int index)
    {
        pressed = Cell(index);
        // A cell without a down handler is still remembered as pressed.
        pressed.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
    }

    static void Enter(int index)
    {
        Cell(index).GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
    }

    // Pointer up goes to the object that was pressed, as Unity's EventSystem does.
    static void Up()
    {
        if (pressed != null) pressed.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData());
        pressed = null;
    }

    static void Swipe(float dx, float dy)
    {
        GameObject panel = GameManagerLLK.gameManagerInstace.levelPanel.gameObject;
        // The drag starts at the screen centre and ends dx, dy away. All three handlers run within
        // the same frame: begin before the move, drag and end after it.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        panel.GetComponent<IBeginDragHandler>().OnBeginDrag(new PointerEventData());
        Input.mousePosition += new Vector3(dx, dy, 0);
        panel.GetComponent<IDragHandler>().OnDrag(new PointerEventData());
        panel.GetComponent<IEndDragHandler>().OnEndDrag(new PointerEventData());
    }

    public static string ScreenText()
    {
        var sb = new StringBuilder();
        sb.AppendLine("scene: " + SceneManager.activeSceneName);
        // Active panels, in the order Scenes built them.
        sb.AppendLine("panels: " + string.Join(" ", Scenes.panels.Where(p => p != null && p.activeInHierarchy).Select(p => p.name)));
        // Button captions are left out because buttons have their own list, and text line breaks
        // print as " / ".
        foreach (var text in All<Text>().Where(t => t.transform.parent.GetComponent<Button>() == null)) sb.AppendLine("  " + Label(text.transform) + ": " + text.text.Replace("\r\n", " / "));
        GameManagerLLK gm = GameManagerLLK.gameManagerInstace;
        // The start panel's demo board and the game board are each printed whenever their panel is
        // active.
        if (gm != null && gm.startPanel.gameObject.activeInHierarchy) Board(sb, gm.startPanel.sGeZiList, gm);
        if (gm != null && gm.gamePanel.gameObject.activeInHierarchy) Board(sb, gm.gamePanel.geZiList, gm);
        return sb.ToString().TrimEnd();
    }

    // One row a line: a dot as its colour's letter, a line cell in lower case, an empty cell '.'.
    static void Board(StringBuilder sb, List<Transform> cells, GameManagerLLK gm)
    {
        // The side length comes from the cell count: 25 cells give 5, and 36 give 6. Nothing is
        // printed while the list is empty or any cell is gone.
        int n = (int)Math.Round(Math.Sqrt(cells.Count));
        if (n == 0 || cells.Any(c => c == null)) return;
        sb.AppendLine("board:");
        for (int r = 0; r < n; r++)
        {
            sb.Append("  ");
            // Row-major, using the same index that the down, enter and drag commands take.
            for (int c = 0; c < n; c++) sb.Append(CellLetter(cells[r * n + c], gm));
            sb.AppendLine();
        }
    }

    static char CellLetter(Transform cell, GameManagerLLK gm)
    {
        Transform dian = CommonDefineLLK.GetTransform(cell, CommonDefineLLK.DianLyaer);
        Transform line = CommonDefineLLK.GetTransform(cell, CommonDefineLLK.XianLyaer);
        // A dot wins over a line when a cell holds both.
        Transform mark = dian ?? line;
        if (mark == null) return '.';
        // IndexOf needs the exact colour. Index 0 gives A and index 2 gives C, a line of the same
        // colour gives c, and a colour missing from colorList gives '?'.
        int colour = gm.colorList.IndexOf(mark.GetComponent<Image>().color);
        char letter = colour < 0 ? '?' : (char)('A' + colour);
        return dian != null ? letter : char.ToLower(letter);
    }
}
