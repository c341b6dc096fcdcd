/*
 * Shared application settings: file and image paths, the serial port name, colours, grid defaults
 * and the cost per move used by path search. Every member is static, so any change is seen by all
 * users at once.
 */
using System.Windows.Media;

namespace wpf_basic_menu
{
    class GlobConst
    {
        /// <summary>
        /// Relative path of the building file; SAVE_BUILDING_PATH names the same folder.
        /// </summary>
        public static readonly string LOAD_BUILDING_PATH = @"temp\demo9-5.json";
        /// <summary>
        /// Not readonly, so any code may reassign the port name.
        /// </summary>
        public static string COM_NUMBER = "COM13";
        public static byte BUILDING_ID_ST_BYTE = 1;
        public static byte BUILDING_ID_SC_BYTE = 2;



        /// <summary>
        /// ListBoxElement.Picture_path puts this in front of the type icon paths via Path.Combine.
        /// </summary>
        public static string BASE_PATH = string.Empty;

        // || Strings
        public static readonly string STRING_DEFAULT_LIMITATION = "";
        public static readonly string STRING_DEFAULT_TARGET = "";

        // ||DEFAULT COLORS 
        public static SolidColorBrush COLOR_RECTANGLE_BACKGROUND = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#FDE996"));
        /// <summary>
        /// Each of these brushes is one shared static instance, so changing its Color affects every
        /// element that uses it.
        /// </summary>
        public static SolidColorBrush COLOR_RECTANGLE_STROKE = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#000000"));
        public static SolidColorBrush COLOR_BUTTON_BACKGROUND = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#B3E4FF"));
        public static SolidColorBrush COLOR_BUTTON_FOREGROUND = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#FEF8EB"));
        public static SolidColorBrush COLOR_FOREGROUND = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#FEF8EB"));

        // grid editor building
        public static SolidColorBrush COLOR_PATH = new SolidColorBrush(Colors.Red);
        public static int PATH_MARGIN = 11;
        public static SolidColorBrush COLOR_UP_EMPTY = new SolidColorBrush(Colors.LightYellow);
        public static SolidColorBrush COLOR_DOWN_EMPTY = new SolidColorBrush(Colors.LightGray);
        public static SolidColorBrush COLOR_UP_DOWN_EMPTY = new SolidColorBrush(Colors.LightGreen);

        public static readonly double BORDER_THICKNESS = 10;

        public static SolidColorBrush COLOR_BLOCK_BACKGROUND = new SolidColorBrush(Colors.Transparent);
        public static SolidColorBrush COLOR_BLOCK_EDIT_BACKGROUND = new SolidColorBrush(Colors.White);
        public static SolidColorBrush COLOR_BLOCK_BORDER_BRUSH = new SolidColorBrush(Colors.Black);

        /// <summary>
        /// Holds three background image paths, the same count as MAX_FLOORS; an index beyond 2 is
        /// out of range.
        /// </summary>
        public static string[] IMAGE_BUILDING_EDITOR_BACKGROUND     = {  @"images\building_schemes\0floor1-small.jpg",
                                                                            @"images\building_schemes\1floor2-small.jpg",
                                                                            @"images\building_schemes\2floor3-small.jpg" };
        public static readonly string SAVE_BUILDING_PATH = @"temp";
        /// <summary>
        /// Unlike the static readonly paths, a const is copied into compiled callers, so changing
        /// it requires those callers to be rebuilt.
        /// </summary>
        public const string IMAGE_DOOR_PATH = @"images\blocks\door.png";
        public static readonly string IMAGE_STAIRS_PATH = @"images\blocks\stairs.png";
        public static readonly string IMAGE_ESCALATOR_PATH = @"images\blocks\escalator.png";
        public static readonly string IMAGE_LIFT_PATH = @"images\blocks\lift.png";
        public static readonly string IMAGE_KIOSK_PATH = @"images\blocks\kiosk.png";
        public static readonly string IMAGE_PERSON_PATH = @"images\blocks\stickman.png";

        public static readonly string IMAGE_GOAL_ARROW = @"images\path\goal_arrow2.png";

        public static readonly string IMAGE_NFC_GIF = @"images\gifs\nfc.gif";



        public static readonly string TARGETS_ROOT_PATH = "targets";
        public static readonly string ROOT_EXCEL_NAME = "main.csv";
        /// <summary>
        /// These two values are compared with an entry's type column in ListBoxElement.Picture_path
        /// to pick the icon; any other text gets the unknown icon.
        /// </summary>
        public static readonly string TYPE_DIRECTORY = "soubor";
        public static readonly string TYPE_FILE = "cíl";
        public static readonly string CURRENT_PATH_NAME_STRING = "Současná cesta: ";
        public static readonly string IMAGE_HOME_BUTTON_PATH = @"images\buttons\home.png";
        public static readonly string IMAGE_BUTTON_UP_PATH = @"images\buttons\arrow_back.png";
        public static readonly string LIMITATION_PICTURES_DIRECTORY = @"images\limitations";
        public static int LIMITATION_RECTANGLE_WIDTH = 200;
        public static int LIMITATION_RECTANGLE_HEIGHT = 200;

        public static readonly string TYPE_SOUBOR_PICTURE_PATH = @"images\types\soubor.png";
        public static readonly string TYPE_CIL_PICTURE_PATH = @"images\types\cil.png";
        public static readonly string TYPE_UNKNOWN_PICTURE_PATH = @"images\types\unknown.png";
        /// <summary>
        /// Building.Expand gives every step this cost, so a path's total_cost equals its number of
        /// moves.
        /// </summary>
        public static readonly double NODE_COST = 1;

        public static int MAX_FLOORS = 3;
        public static int GRIDBUILDINGEDIT_DEFAULT_ROWS = 10;
        public static int GRIDBUILDINGEDIT_DEFAULT_COLUMNS = 10;
    }
}
