/*
 * Lets the user browse a tree of targets stored as semicolon-separated CSV files and pick one.
 * OpenCSVDirectory reads a file, pads empty cells, splits every row after the first and puts the
 * rows into binding.current_listbox. directory_path is a stack of opened file names, and
 * binding.current_path is the matching visible trail. Folder selection pushes onto both, the back
 * handler pops both and the home handler resets both to the root. Picking a target row parses its
 * coordinates into goal_coords and passes the name and coordinates to OnZmenaCile.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;

namespace wpf_basic_menu
{
    public partial class PageCil : Page
    {
        /// <summary>
        /// Guards the one-time delegate registration in Page_Loaded. Later loads only reload the
        /// current folder.
        /// </summary>
        private bool is_first_loaded = true;
        public MainWindow mainWindowPtr { get; set; } = null;
        /// <summary>
        /// The values are indexes into a split CSV row, so their order must match the column order
        /// of the files.
        /// </summary>
        public enum EnumExcelColumnNames
        {
            NAZEV = 0,
            TYP = 1,
            JMENO_SOUBORU = 2,
            SOURADNICE = 3,
            POZNAMKA = 4,
        }

        // Function pointers and delegates
        public delegate void Del_change_target(string target, (int, int, int, EnumSide) coords);
        /// <summary>
        /// Receives the target name and the parsed coordinates. While it is null, picking a target
        /// does nothing.
        /// </summary>
        public Del_change_target OnZmenaCile = null;

        // Aktuální cesta v adresáři
        private List<string> directory_path = new List<string>() { GlobConst.ROOT_EXCEL_NAME };

        // Binding
        private CilBinding binding = new CilBinding() { current_path = GlobConst.CURRENT_PATH_NAME_STRING };
        public (int, int, int, EnumSide) goal_coords;

        public PageCil()
        {
            InitializeComponent();
            this.DataContext = binding;
        }

        // Načíst všechny cíle a podmenu
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            if (is_first_loaded)
            {
                // Hands the back and home handlers to the main window so its buttons can drive
                // this page. mainWindowPtr must already be set, or this line throws.
                mainWindowPtr.OnListBoxChangedReverse = new MainWindow.myListBox_SelectionChangedReverse(this.ListBoxTargets_SelectionChangedReverse);
                mainWindowPtr.OnListBoxChangedHome = new MainWindow.myListBox_SelectionChangedHome(this.ListBoxTargets_SelectionChangedHome);
                OpenCSVDirectory(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.TARGETS_ROOT_PATH, GlobConst.ROOT_EXCEL_NAME));
                is_first_loaded = false;
            }
            else
            {
                // Reopens the folder last navigated into, so returning to the page keeps the
                // user's place.
                OpenCSVDirectory(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.TARGETS_ROOT_PATH, directory_path.Last()));
            }
        }

        // Volba cíle
        private void ListBoxTargets_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (listBoxTargets.SelectedItem == null)
            {
                return;
            }
            ListBoxElement selected = (ListBoxElement)listBoxTargets.SelectedItem;
            // Blocks the UI thread for 200 ms before the selection is handled.
            Thread.Sleep(200);
            if (selected.line[(int)EnumExcelColumnNames.TYP] == GlobConst.TYPE_DIRECTORY)    // Složka
            {
                directory_path.Add(selected.line[(int)EnumExcelColumnNames.JMENO_SOUBORU]);
                OpenCSVDirectory(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.TARGETS_ROOT_PATH, selected.line[(int)EnumExcelColumnNames.JMENO_SOUBORU]));
                // directory_path keeps the file name, while current_path gets the display name
                // from NAZEV. The back handler relies on both growing by one step together.
                binding.current_path += "/" + selected.line[(int)EnumExcelColumnNames.NAZEV];
                mainWindowPtr.buttonTargetBack.IsEnabled = true;
            }
            else if (selected.line[(int)EnumExcelColumnNames.TYP] == GlobConst.TYPE_FILE)       // Cíl
            {
                try
                {
                    if (OnZmenaCile != null)
                    {
                        // Splits the coordinate cell on both parentheses. For example,
                        // "(4,2,1)(J)" gives ["", "4,2,1", "", "J", ""], so item 1 holds the
                        // numbers and item 3 the side, which yields (4, 2, 1, EnumSide.Down). A
                        // cell without this shape throws and is handled by the catch below.
                        var str_coords = selected.line[(int)EnumExcelColumnNames.SOURADNICE].Split(new char[] { '(', ')' })[1];
                        var str_coords_arr = str_coords.Split(',');
                        var str_side = selected.line[(int)EnumExcelColumnNames.SOURADNICE].Split(new char[] { '(', ')' })[3];

                        // All parsing runs before the assignment, so a bad number or side leaves
                        // goal_coords at its previous value.
                        goal_coords = (int.Parse(str_coords_arr[0]), int.Parse(str_coords_arr[1]), int.Parse(str_coords_arr[2]), String2Side(str_side));
                        this.OnZmenaCile(selected.line[(int)EnumExcelColumnNames.NAZEV], goal_coords);
                        mainWindowPtr.buttonNext.IsEnabled = true;
                    }

                }
                catch (Exception exc)
                {
                    MessageBox.Show("Error: Cannot read target info properly. (" + exc.Message + ")");
                }
            }
            else
            {
                MessageBox.Show("Error: Wrong type of directory/goal written in excel file.");
            }
        }
        /// <summary>
        /// Maps compass letters to sides: J→Down, S→Up, Z→Left, V→Right. Any other letter throws,
        /// so the goal is not stored and the caller shows its error message.
        /// </summary>
        public EnumSide String2Side(string str)
        {
            if (str == "J")
            {
                return EnumSide.Down;
            }
            else if (str == "S")
            {
                return EnumSide.Up;
            }
            else if (str == "Z")
            {
                return EnumSide.Left;
            }
            else if (str == "V")
            {
                return EnumSide.Right;
            }
            else
            {
                throw new FormatException("Wrong goal SIDE written.");
            }
        }

        // Button zpět back
        public void ListBoxTargets_SelectionChangedReverse()
        {

            if (directory_path.Count != 1)
            {
                // Reads the parent entry before the last one is removed. Swapping these two steps
                // would open the grandparent instead.
                string directory = System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.TARGETS_ROOT_PATH, directory_path[directory_path.Count - 2]);
                OpenCSVDirectory(directory);
                directory_path.RemoveAt(directory_path.Count - 1);

                // Rebuilds the trail from its segments, dropping the first one (replaced by the
                // prefix) and the last one. For example, "P/A/B" becomes "P/A". This assumes the
                // prefix itself contains no '/'.
                var split1 = binding.current_path.Split("/");
                var str = GlobConst.CURRENT_PATH_NAME_STRING;
                for (int i = 1; i < split1.Length - 1; i++)
                {
                    str += "/" + split1[i];
                }
                binding.current_path = str;

                if (directory_path.Count == 1)
                {
                    mainWindowPtr.buttonTargetBack.IsEnabled = false;
                }
            }
            else
            {
                MessageBox.Show("Cannot visualize. This is root path.");
            }

        }

        // Button home
        public void ListBoxTargets_SelectionChangedHome()
        {
            // Resets both navigation stacks to the root before reloading, matching the state right
            // after the first load.
            directory_path.Clear();
            directory_path.Add(GlobConst.ROOT_EXCEL_NAME);
            binding.current_path = GlobConst.CURRENT_PATH_NAME_STRING;
            mainWindowPtr.buttonTargetBack.IsEnabled = false;

            OpenCSVDirectory(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.TARGETS_ROOT_PATH, GlobConst.ROOT_EXCEL_NAME));
        }

        // Prázdné buňky ve excelu budou totiž přeskakovány.
        // {'a', 'b', ';', ';', 'c' } -> {'a', 'b', 'N', ';', ';', 'c' }
        public void FillEmtyCells(string[] lines)
        {
            // Changes the array in place. Each ";;" pair gets an N inserted between its two
            // semicolons. Because the loop re-reads the grown line, ";;;" becomes ";N;N;". An
            // empty first cell (a line starting with ';') or an empty last cell is not filled.
            for (int j = 0; j < lines.Length; j++)
            {
                for (int i = 1; i < lines[j].Length; i++)
                {
                    if (lines[j][i] == ';' && lines[j][i - 1] == ';')
                    {
                        lines[j] = lines[j].Insert(i, "N");
                    }
                }
            }
        }

        public string[][] FormatLinesToArray(string[] lines)
        {
            List<string[]> format_lines = new List<string[]>();
            string[] line;
            // Starts at 1, so the file's first line never becomes an entry. An empty or one-line
            // file yields an empty array.
            for (int i = 1; i < lines.Length; i++)
            {
                line = lines[i].Split(';');
                format_lines.Add(line);
            }

            return format_lines.ToArray();
        }

        // Čte CSV soubor a formátuje ho na string[][] pole.
        // Poté každou řádku vloží do ListBoxElement a celé pole parsuje do listboxu.
        public void OpenCSVDirectory(string path)
        {
            try
            {
                string[] lines = System.IO.File.ReadAllLines(path);
                FillEmtyCells(lines);
                string[][] all_lines = FormatLinesToArray(lines);
                List<ListBoxElement> elements = new List<ListBoxElement>();
                foreach (var line in all_lines)
                {
                    ListBoxElement element = new ListBoxElement() { line = line };
                    elements.Add(element);
                }
                binding.current_listbox = elements.ToArray();
            }
            catch (IOException ex)
            {
                // Only IOException is handled here, and on such a failure the list keeps its
                // previous contents. Other exceptions from reading or parsing reach the caller.
                MessageBox.Show(ex.Message);
            }
        }

    }
}
