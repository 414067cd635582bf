// The host's console commands: each sets the input for its frames and runs them.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Holds what the last command left for the next report. Run sets the input, runs frames and
    /// may set problem; Report reads and clears both problem and the engine log, so Program
    /// alternates Run and Report.
    /// </summary>
    public static class Commands
    {
        /// <summary>
        /// A message that Report shows once, then clears. Only the last failure of a command is
        /// kept, because each failure overwrites it.
        /// </summary>
        private static string problem;
        // The scene that the last frame ran in; a load takes effect at the end of its frame.
        private static int drawnIn;

        // Runs one command; false for quit.
        public static bool Run(string line)
        {
            // Splits on single spaces and drops empty entries, so repeated spaces are harmless.
            // Tabs stay inside words.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            // Everything after the command word, with its inner spaces kept. This lets "click High
            // Scores" match a control whose text is "High Scores". The trimmed line starts with
            // words[0], so cutting off that length removes exactly the command word.
            string rest = line.Trim().Substring(words[0].Length).Trim();
            // Lower-cased with the invariant culture, so "WAIT" and "wait" run the same command.
            switch (words[0].ToLowerInvariant())
            {
                case "quit":
                    return false;
                case "wait":
                    Frames(Number(words, 1, 1));
                    break;
                case "click":
                    // Only a Button or a Toggle-kind drawing from the last frame can be clicked,
                    // matched on its whole text while ignoring case. The tap goes to the centre of
                    // its rect. When nothing matches, the check below relies on the default
                    // Drawing having a null Kind.
                    Drawing control = Engine.Drawn.FirstOrDefault(d => (d.Kind == "Button" || d.Kind.StartsWith("Toggle")) &&
                        string.Equals(d.Text, rest, StringComparison.OrdinalIgnoreCase));
                    if (control.Kind == null) problem = "Nothing clickable was drawn with the text \"" + rest + "\".";
                    else Tap(control.Rect.x + control.Rect.width / 2f, control.Rect.y + control.Rect.height / 2f);
                    break;
                case "tap":
                    // A missing or unparsable coordinate becomes 0.
                    Tap(Number(words, 1, 0), Number(words, 2, 0));
                    break;
                case "hold":
                    // The touch stays down for N frames (default 1) and is released before the
                    // command ends.
                    Engine.Touch = new Vector2(Number(words, 1, 0), Number(words, 2, 0));
                    Frames(Number(words, 3, 1));
                    Engine.Touch = null;
                    break;
                case "key":
                    KeyCode key;
                    // A missing key word becomes "", which fails the parse and shows the key list.
                    // Parsing ignores case, so "w" and "UPArrow" both succeed.
                    if (!Enum.TryParse(Key(words.Length > 1 ? words[1] : ""), true, out key))
                    {
                        problem = "Keys: W, A, S, D, UP, DOWN, LEFT, RIGHT.";
                        break;
                    }
                    Engine.Keys.Add(key);
                    Frames(Number(words, 2, 1));
                    Engine.Keys.Remove(key);
                    break;
                case "tilt":
                    // Unlike touch and keys, tilt is left in place after the command.
                    Engine.Tilt = Number(words, 1, 0);
                    Frames(1);
                    break;
                case "back":
                    // Escape is held for one frame, then released for one more frame, so the
                    // report shows its effect.
                    Engine.Keys.Add(KeyCode.Escape);
                    Frames(1);
                    Engine.Keys.Remove(KeyCode.Escape);
                    Frames(1);
                    break;
                default:
                    problem = "Unknown command. Commands: wait N, click TEXT, tap X Y, hold X Y N, key K N, tilt X, back, quit.";
                    break;
            }
            return true;
        }

        /// <summary>
        /// Maps the arrow words onto KeyCode names, e.g. "up" becomes "UPArrow", which the
        /// case-insensitive parse reads as UpArrow. Other words are only upper-cased.
        /// </summary>
        private static string Key(string word)
        {
            string w = word.ToUpperInvariant();
            return w == "UP" || w == "DOWN" || w == "LEFT" || w == "RIGHT" ? w + "Arrow" : w;
        }

        /// <summary>
        /// Returns fallback when the word is missing or not a number. For example, "wait x" waits 1
        /// frame. The invariant culture means "1.5" always uses a dot.
        /// </summary>
        private static float Number(string[] words, int index, float fallback)
        {
            float value;
            return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : fallback;
        }

        // A click takes one frame; the next frame shows what it did.
        private static void Tap(float x, float y)
        {
            Engine.Click = new Vector2(x, y);
            // The first frame handles the click and the second draws its result.
            Frames(2);
        }

        private static void Frames(float count)
        {
            // Because count is a float, 2.5 runs 3 frames (i = 0, 1, 2) and zero or less runs
            // none. The loop stops early once the game asks to quit.
            for (int i = 0; i < count && !Engine.QuitRequested; i++)
            {
                // Recorded before each frame, so Report names the scene that produced Engine.Drawn
                // rather than one just loaded.
                drawnIn = Application.loadedLevel;
                Engine.Frame();
            }
        }

        // What the last frame drew and what was logged since the last report.
        public static string Report()
        {
            StringBuilder text = new StringBuilder();
            // Indexes Names by scene number, so Names must list the scenes in the order
            // Scenes.Register adds them.
            text.AppendLine("== " + Scenes.Names[drawnIn] + ", " + Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " s ==");
            foreach (Drawing d in Engine.Drawn) text.AppendLine(d.ToString());
            foreach (string entry in Engine.Log) text.AppendLine("log: " + entry);
            if (problem != null) text.AppendLine(problem);
            // Clearing here makes each report show only entries logged since the previous one.
            Engine.Log.Clear();
            problem = null;
            return text.ToString();
        }
    }
}
