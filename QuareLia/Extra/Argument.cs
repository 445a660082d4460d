/*
 * Turns command-line arguments into a description of what to open, and turns that description back
 * into arguments. The constructor with arguments calls Describe, which takes a first argument
 * without a leading '?' as a file path, and otherwise joins all arguments, splits them on a
 * separator into switch pieces and applies each piece in order. Generate writes the current
 * properties in the same layout, so its output fed back through Describe restores room type, file
 * type, test type, path and the two XML-backed sections.
 */
namespace QuareLia.Extra
{
    using QuareLia.DataManager;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public class Argument : IDisposable
    {
        /// <summary>
        /// Both Not_A_File values keep DisplayName from showing Path; OpenFromVcc makes DisplayName
        /// and HiddenWindow read from VccSwitch.
        /// </summary>
        public enum FileTypes
        {
            Not_A_File_Empty,
            Not_A_File_IsFromTemplate,
            Normal,
            Recovry,
            OpenFromVcc
        }

        /// <summary>
        /// Switch keys that Describe recognizes; a key matching none of them parses to None and is
        /// then tried as a room type name.
        /// </summary>
        private enum ArgumentSwitches
        {
            None,
            STT,
            SRC,
            Vcc,
            NewArgument
        }


        /// <summary>
        /// Marker that Generate puts before each switch name and that Describe splits on; a path or
        /// XML value holding this text would be cut apart.
        /// </summary>
        private string switchChar = "@!#$";

        public Argument()
        {

        }
        public Argument(string[] args) : this()
        {
            Describe(args);
        }

        public ControllerRoomTypes RoomType { get; set; }
        public FileTypes FileType { get; set; }
        public SequencerTestTypes SequencerTestType { get; set; }
        public string Path { get; set; }
        public VccArgumentSwitch VccSwitch { get; set; }
        public NewArgumentParameters NewArgument { get; set; }

        /// <summary>
        /// Falls back step by step: the Vcc display name when opened from Vcc with a switch
        /// present, then Path for real file types with a non-empty path, else the room type name.
        /// OpenFromVcc with no switch but with a path shows the path.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (FileType == FileTypes.OpenFromVcc && VccSwitch != null)
                {
                    return VccSwitch.DisplayName;
                }
                else
                {
                    if (FileType != FileTypes.Not_A_File_Empty &&
                        FileType != FileTypes.Not_A_File_IsFromTemplate &&
                        !string.IsNullOrEmpty(Path))
                    {
                        return Path;
                    }
                    else
                    {
                        return RoomType.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// True only when opened from Vcc and the Vcc switch itself asks for a hidden window.
        /// </summary>
        public bool HiddenWindow
        {
            get
            {
                if (FileType == FileTypes.OpenFromVcc && VccSwitch != null)
                {
                    return VccSwitch.HiddenWindow;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Expects at least one argument, since args[0] is read before any check.
        /// </summary>
        private void Describe(string[] args)
        {
            List<KeyValuePair<string, string>> switchs = new List<KeyValuePair<string, string>>();

            Path = "";

            // A first argument without '?' is taken as a file path on its own; any further
            // arguments are ignored.
            if (!args[0].StartsWith("?"))
            {
                string path = args[0];
                // Seeds passed by reference; they stand if the helper does not replace them.
                ControllerRoomTypes roomType = ControllerRoomTypes.Distance;
                SequencerTestTypes testType = SequencerTestTypes.Normal;
                Utilities.GetRoomTypeByFileExtention(path, ref roomType, ref testType);

                FileType = FileTypes.Normal;
                Path = path;
                RoomType = roomType;
                SequencerTestType = testType;
            }
            else
            {
                // Remains the file type unless a room-type piece names a valid FileTypes value.
                FileType = FileTypes.Not_A_File_Empty;

                // Example: Generate's output joined is '?Sequencer Normal @!#$STT Normal @!#$SRC
                // C:\a b.x'; trimming and splitting gives 'Sequencer Normal ', 'STT Normal ' and
                // 'SRC C:\a b.x'. An empty piece splits into no words and is skipped.
                string[] arguments = string.Join(" ", args).Trim(new char[] { '?', ' ' }).Split(new string[] { switchChar }, StringSplitOptions.None);

                for (int i = 0; i < arguments.Length; i++)
                {
                    // Vcc and NewArgument values are XML text with spaces, so everything after the
                    // switch name and one space is kept as the value.
                    if (arguments[i].StartsWith("Vcc"))
                    {
                        switchs.Add(new KeyValuePair<string, string>("Vcc", arguments[i].Remove(0, "Vcc ".Length)));
                    }
                    else if (arguments[i].StartsWith("NewArgument"))
                    {
                        switchs.Add(new KeyValuePair<string, string>("NewArgument", arguments[i].Remove(0, "NewArgument ".Length)));
                    }
                    else if (arguments[i].StartsWith("SRC "))
                    {
                        // A path may hold spaces, so the rest of the piece is kept whole.
                        switchs.Add(new KeyValuePair<string, string>("SRC", arguments[i].Remove(0, "SRC ".Length).TrimEnd(' ')));
                    }
                    else
                    {
                        // Other pieces with more than two words are dropped.
                        string[] tmp = arguments[i].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (tmp.Length == 2)
                        {
                            switchs.Add(new KeyValuePair<string, string>(tmp[0], tmp[1]));
                        }
                        else if (tmp.Length == 1)
                        {
                            switchs.Add(new KeyValuePair<string, string>(tmp[0], ""));
                        }
                    }
                }

                // Pieces are applied in order, so a later duplicate switch overwrites an earlier
                // one.
                for (int i = 0; i < switchs.Count; i++)
                {
                    ArgumentSwitches argumentSwitch = ArgumentSwitches.None;
                    var val = switchs[i];
                    // On a failed parse the out value is None, which routes the piece to the
                    // default branch.
                    Enum.TryParse<ArgumentSwitches>(val.Key, out argumentSwitch);
                    switch (argumentSwitch)
                    {
                        case ArgumentSwitches.STT:

                            SequencerTestTypes type = SequencerTestTypes.Normal;
                            if (Enum.TryParse<SequencerTestTypes>(val.Value, out type))
                            {
                                SequencerTestType = type;
                            }
                            break;
                        case ArgumentSwitches.SRC:
                            Path = val.Value;
                            break;
                        case ArgumentSwitches.Vcc:
                            VccSwitch = new VccArgumentSwitch(val.Value);
                            break;
                        case ArgumentSwitches.NewArgument:
                            NewArgument = new NewArgumentParameters(val.Value);
                            break;
                        default:

                            ControllerRoomTypes roomType = ControllerRoomTypes.Sequencer;
                            // A piece such as 'Sequencer Normal' sets RoomType to Sequencer and
                            // FileType to Normal; a key that is no room type is ignored.
                            if (Enum.TryParse<ControllerRoomTypes>(val.Key, out roomType))
                            {
                                RoomType = roomType;

                                FileTypes fileType = FileTypes.Normal;
                                if (Enum.TryParse<FileTypes>(val.Value, out fileType))
                                {
                                    FileType = fileType;
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Room type and file type go in as separate elements that Describe rejoins into one
        /// two-word piece; STT is written only for sequencer rooms and SRC only when Path is
        /// non-empty.
        /// </summary>
        public string[] Generate()
        {
            List<string> arguments = new List<string>();
            arguments.Add(string.Format("?{0}", RoomType));
            arguments.Add(string.Format("{0}", FileType));

            if (RoomType == ControllerRoomTypes.Sequencer)
            {
                arguments.Add(string.Format("{0}{1}", switchChar, ArgumentSwitches.STT));
                arguments.Add(string.Format("{0}", SequencerTestType));
            }

            if (!string.IsNullOrEmpty(Path))
            {
                arguments.Add(string.Format("{0}{1}", switchChar, ArgumentSwitches.SRC));
                arguments.Add(Path ?? "");
            }

            if (VccSwitch != null)
            {
                arguments.Add(string.Format("{0}{1}", switchChar, ArgumentSwitches.Vcc));
                arguments.Add(VccSwitch.ToString() ?? "");
            }

            if (NewArgument != null)
            {
                arguments.Add(string.Format("{0}{1}", switchChar, ArgumentSwitches.NewArgument));
                arguments.Add(NewArgument.ToString() ?? "");
            }



            return arguments.ToArray();
        }

        /// <summary>
        /// Disposes and clears both sections; a second call finds them null and does nothing.
        /// </summary>
        public void Dispose()
        {
            VccSwitch?.Dispose();
            VccSwitch = null;

            NewArgument?.Dispose();
            NewArgument = null;
        }
    }
}
