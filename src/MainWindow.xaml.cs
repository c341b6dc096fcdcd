/*
 * Runs a four-page wizard and a grid-based floor-plan editor in one window. Navigation steps
 * current_page by one and swaps the frame's content. The pages report the chosen limitation and
 * target back through delegates, which write into the shared binding object. The editor keeps two
 * states that have to stay in step: the 3-D array in buildingEdit, indexed floor, row, column, and
 * the child elements of gridBuildingEdit. CreateBlock and DeleteBlock update both of them
 * together. blockExample is the template that clicks stamp into cells, and whole buildings are
 * saved to and loaded from JSON files under the config folder.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.IO.Ports;
using System.Linq;
using System.Windows;  
using System.Windows.Controls;  
using System.Windows.Input;  
using System.Windows.Media;  
using System.Windows.Media.Imaging;
using Newtonsoft.Json;
using System.Windows.Threading;
using Newtonsoft.Json.Converters;
using System.IO;

namespace wpf_basic_menu
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Template for the next plain click on the editor grid. The tool buttons reshape it and
        /// ExampleUpdateLayout draws it in the preview cell. CreateBlock stores a copy with its own
        /// borders array, so later edits to this template do not reach blocks already placed.
        /// </summary>
        private Block blockExample;

        /// <summary>
        /// Grid cell of the first click while room mode is on. The second click reads it as the
        /// room's origin corner.
        /// </summary>
        public int first_click_row;
        public int first_click_column;

        /// <summary>
        /// Public hooks for the window's shared buttons; this class only invokes them. Each click
        /// handler below calls its delegate directly, so the delegate must hold a method by the
        /// time its button can be clicked.
        /// </summary>
        public delegate void myListBox_SelectionChangedReverse();
        public myListBox_SelectionChangedReverse OnListBoxChangedReverse = null;

        public delegate void myListBox_SelectionChangedHome();
        public myListBox_SelectionChangedHome OnListBoxChangedHome = null;

        /// <summary>
        /// The floor up/down buttons work the same way: the floor logic lives in whatever method is
        /// assigned here, not in this window.
        /// </summary>
        public delegate void Del_DecreaseFloorButton_Click();
        public Del_DecreaseFloorButton_Click OnDecreaseButtonClick = null;

        public delegate void Del_IncreaseFloorButton_Click();
        public Del_IncreaseFloorButton_Click OnIncreaseButtonClick = null;


        /// <summary>
        /// Shared with the XAML through DataContext in Window_Loaded. It holds the chosen
        /// limitation and target both as display text and as values; buttonNewStart_Click resets
        /// it.
        /// </summary>
        private MainWindowBinding binding = new MainWindowBinding();

        /// <summary>
        /// ENUM for loading pages
        /// </summary>
        public enum EnumCurrentPage
        {
            /// <summary>
            /// Member order matters: RefreshRectangles casts the value to int to index its
            /// rectangle array, and Click_Next and Click_Back add or subtract one to move between
            /// pages.
            /// </summary>
            introPage,
            limitationPage,
            targetPage,
            buildingPage,
        }

        /// <summary>
        /// Current wizard step. It starts at the intro page, matching the frame content set in
        /// Window_Loaded.
        /// </summary>
        private EnumCurrentPage current_page = EnumCurrentPage.introPage;
        /// <summary>
        /// Each page is built once and reused, so whatever a page holds survives moving back and
        /// forth between steps.
        /// </summary>
        private PageUvod intro = new PageUvod();
        private PageOmezeni limitation = new PageOmezeni();
        private PageCil target = new PageCil();
        private PageMapa building = new PageMapa();


        /// <summary>
        /// Mirror of gridBuildingEdit's row definitions. ChangeRowsAndColsGridbuildingEdit adds and
        /// removes at the end of both this list and the grid in step, and the column list below
        /// works the same way.
        /// </summary>
        List<RowDefinition> gridbuildingRows = new List<RowDefinition>();
        List<ColumnDefinition> gridBuildingColumns = new List<ColumnDefinition>();
        /// <summary>
        /// Sized zero until the editor tab or a size edit builds a real one. It is replaced
        /// wholesale by those steps and by loading, so code should read the field each time rather
        /// than keep an older instance.
        /// </summary>
        private Building buildingEdit = new Building(0, 0, 0);

        /// <summary>
        /// Editor click modes. With both flags false a click stamps blockExample; createRoomEnabled
        /// makes two clicks span a room; deleteBlockEnabled clears a cell. The toggle handlers keep
        /// the two flags from being true together, and is_first_click tells which of the two room
        /// clicks comes next.
        /// </summary>
        public bool createRoomEnabled = false;
        public bool is_first_click = true;
        public bool deleteBlockEnabled = false;

        // Constructor
        public MainWindow()
        {
            // InitializeComponent creates the named controls, and handlers such as
            // TextBox_TextChanged can already fire while it runs. That is why those handlers check
            // their controls for null.
            InitializeComponent();
        }

        /// <summary>
        /// Loading the MainWindow
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Loading first page
            framePage.Content = intro;

            // Make DataContext Binding, and load building and limitation to pages
            this.DataContext = binding;
            // Each page gets a reference back to this window, through which it can reach the
            // window's public members.
            target.mainWindowPtr = this;
            building.mainWindowPtr = this;
            limitation.mainWindowPtr = this;

            // Loading Files
            GlobConst.BASE_PATH = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "config");
            // BASE_PATH has to be set before this point because every image and file path below is
            // combined from it. CreateDirectory does nothing when a folder already exists, so
            // these calls only make sure the config folder and its save subfolder are there for
            // later saves and loads.
            Directory.CreateDirectory(GlobConst.BASE_PATH);
            Directory.CreateDirectory(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.SAVE_BUILDING_PATH));

            // Set events and delegates
            limitation.OnZmenaOmezeni = new PageOmezeni.Del_change_limitation(DelChangeLimitation);
            // These delegates route the pages' change notifications into the shared binding. The
            // map page pulls goal data on demand through DelGetGoalInfo instead of receiving it.
            target.OnZmenaCile = new PageCil.Del_change_target(DelChangeTarget);
            building.OnGetGoalInfo = new PageMapa.Del_get_target_info(DelGetGoalInfo);

            // Binding labels to target and limitation
            binding.target = GlobConst.STRING_DEFAULT_TARGET;
            // Starting from the default strings matters: Click_Next compares the limitation text
            // with this same default to keep Next disabled on that page.
            binding.limitation = GlobConst.STRING_DEFAULT_LIMITATION;

            // Get path for loading gif with NFC icon
            binding.imageNFCGifPath = System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_NFC_GIF);

            // Loading HOME and UP buttons images
            imageHomeButton.Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_HOME_BUTTON_PATH)));
            // The button images are read from files in the config folder next to the executable,
            // using absolute file URIs, not embedded resources.
            imageUpButton.Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_BUTTON_UP_PATH)));

            // Set Background
            borderBackground.Background = GlobConst.COLOR_FOREGROUND;

            // Refresh rectangles - refresh left navigation rectangles with actual page
            RefreshRectangles(current_page);
        }

        /// <summary>
        /// function called when we click on tabItem Editor, it initializes rows and columns with default values
        /// </summary>
        private void TabItembuildingEditing_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Runs on every left click on the tab, not only the first one. Each click resets the
            // sizes, builds a new Building and a new template, so blocks placed before are no
            // longer in buildingEdit unless they were saved. UpdateLayout first measures the tab's
            // content, so gridBuildingEdit has real ActualWidth and ActualHeight when its cells
            // are computed.
            tabItemBuildingEditor.UpdateLayout();

            // Any exception in this setup is swallowed, so a failure leaves the editor as it was
            // and shows no message.
            try
            {
                // Initialize rows and columns to default values
                textBoxRows.Text = GlobConst.GRIDBUILDINGEDIT_DEFAULT_ROWS.ToString();
                // Each assignment that changes a text raises TextBox_TextChanged, which already
                // rebuilds buildingEdit and the grid. The explicit calls below repeat that work
                // with the same values.
                textBoxColumns.Text = GlobConst.GRIDBUILDINGEDIT_DEFAULT_COLUMNS.ToString();
                gridBuildingEdit.UpdateLayout();

                // The grid is sized from the texts just written, so rows come from textBoxRows and
                // columns from textBoxColumns.
                ChangeRowsAndColsGridbuildingEdit(int.Parse(textBoxRows.Text), int.Parse(textBoxColumns.Text));

                // The label shows the valid floor range. With MAX_FLOORS of 3 the range reads 0-2,
                // the same bounds TextBox_FloorChanged accepts.
                textBlockFloorEdit.Text = "Patro: (0-" + (GlobConst.MAX_FLOORS - 1).ToString() + ")";

                // Create new building design.
                buildingEdit = new Building(GlobConst.MAX_FLOORS, int.Parse(textBoxRows.Text), int.Parse(textBoxColumns.Text));

                // Create default block.
                blockExample = new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None });

                // Draws the starting template in the preview. It has a wall only on its top edge,
                // the same shape ButtonWall_Click makes.
                ExampleUpdateLayout();
            }
            catch { }
        }

        /// <summary>
        /// Delegate function for obtaining goal information
        /// </summary>
        /// <returns>Returns goal information</returns>
        private (int, int, int, EnumSide, EnumPersonLimitation) DelGetGoalInfo()
        {
            // Flattens the stored 4-tuple target and the limitation enum into the single 5-tuple
            // that the map page's delegate expects. The values are whatever DelChangeTarget and
            // DelChangeLimitation last stored, or the reset values from buttonNewStart_Click.
            var target_coords = binding.target_coords;
            return (target_coords.Item1, target_coords.Item2, target_coords.Item3, target_coords.Item4, binding.limitation_enum);
        }

        /// <summary>
        /// Delegate function for changing goal, called when "zmenaCile" is called
        /// </summary>
        /// <param name="target">New target which labels will contain</param>
        private void DelChangeTarget(string target, (int, int, int, EnumSide) coords)
        {
            // The text feeds the labels. The coordinates feed DelGetGoalInfo and the Next check in
            // Click_Next, where (-1, -1, -1, EnumSide.None) counts as no target.
            binding.target = target;
            binding.target_coords = coords;
        }

        /// <summary>
        /// Delegate function for changing limitation, called when "zmenaOmezeni" is called
        /// </summary>
        /// <param name="omez">New limitation which labels will contain</param>
        private void DelChangeLimitation(EnumPersonLimitation omez)
        {
            // Both forms are kept: the string for display and for the Next check in Click_Next,
            // and the enum for DelGetGoalInfo. The string is the enum's name.
            binding.limitation = omez.ToString();
            binding.limitation_enum = omez;
        }

        /// <summary>
        /// Function OnClick for button ButtonDecreaseFloor, which calls delegate function OnDecreaseButtonClick
        /// </summary>
        private void ButtonDecreaseFloor_Click(object sender, RoutedEventArgs e)
        {
            // Only forwards the click. The floor change itself is done by whichever method was
            // assigned to OnDecreaseButtonClick.
            OnDecreaseButtonClick();
        }

        /// <summary>
        /// Function OnClick for button ButtonIncreaseFloor, which calls delegate function OnIncreaseButtonClick
        /// </summary>
        private void ButtonIncreaseFloor_Click(object sender, RoutedEventArgs e)
        {
            OnIncreaseButtonClick();
        }

        /// <summary>
        /// Function OnClick for button ButtonListBoxChangedReverse, which calls delegate function OnListBoxChangedReverse
        /// </summary>
        private void ButtonListboxChangedReverse_Click(object sender, RoutedEventArgs e)
        {
            OnListBoxChangedReverse();
        }

        /// <summary>
        /// Function OnClick for button ButtonListBoxChangedHome, which calls delegate function OnListBoxChangedHome
        /// </summary>
        private void ButtonListBoxChangedHome_Click(object sender, RoutedEventArgs e)
        {
            OnListBoxChangedHome();
        }

        /// <summary>
        /// Function which changes rectangle highlight according to the current page.
        /// </summary>
        /// <param name="page">Current page</param>
        public void RefreshRectangles(EnumCurrentPage page)
        {
            // The array order must match EnumCurrentPage so the int cast picks the right
            // rectangle; targetPage, for example, is 2 and selects recGoal. A page value outside 0
            // to 3 would throw IndexOutOfRangeException.
            var rectangles = new[] { recIntro, recLimitation, recGoal, recbuilding };

            // For all rectangles, set rect fill, rect stroke etc.
            for (int i = 0; i < rectangles.Length; i++)
            {
                // Every rectangle is first reset to the filled, stroked look, which clears the
                // previous highlight. The one for the current page is then made transparent with
                // no stroke.
                rectangles[i].Fill = GlobConst.COLOR_RECTANGLE_BACKGROUND;
                rectangles[i].StrokeThickness = 1;
                rectangles[i].Stroke = GlobConst.COLOR_RECTANGLE_STROKE;
            }
            // Highlight current page
            rectangles[(int)page].Fill = Brushes.Transparent;
            rectangles[(int)page].StrokeThickness = 0;
        }

        /// <summary>
        /// Function for Next button that moves page forward and sets correct rectangle highlight
        /// </summary>
        private void Click_Next(object sender, RoutedEventArgs e)
        {
            // Move page forward
            current_page = current_page + 1;

            // Set visibility and loaded page to current one
            buttonNext.IsEnabled = true;
            // Next is re-enabled first so a disabled state left by an earlier page does not carry
            // over; only the page checks below turn it off again. Next is hidden on the building
            // page, so normal clicks never step past the last page.
            switch (current_page)
            {
                case EnumCurrentPage.limitationPage:
                    framePage.Content = limitation;

                    // If limitation is default, Next is disabled.
                    if (binding.limitation == GlobConst.STRING_DEFAULT_LIMITATION)
                    {
                        // Next stays off on this page while the limitation text still equals the
                        // default set in Window_Loaded or on restart.
                        buttonNext.IsEnabled = false;
                    }

                    // Show buttons back and new start
                    buttonBack.Visibility = System.Windows.Visibility.Visible;
                    // Back and New start appear from the second page onward. Click_Back hides them
                    // again on returning to the intro page, and buttonNewStart_Click hides them on
                    // reset.
                    borderButtonBack.Visibility = System.Windows.Visibility.Visible;
                    buttonNewStart.Visibility = System.Windows.Visibility.Visible;
                    borderButtonNewStart.Visibility = System.Windows.Visibility.Visible;
                    break;

                case EnumCurrentPage.targetPage:
                    framePage.Content = target;

                    // If target is default, Next is disabled.
                    var target_coords = binding.target_coords;
                    // Next is disabled only when all four parts equal the no-target value written
                    // by buttonNewStart_Click.
                    if (target_coords.Item1 == -1 && target_coords.Item2 == -1 && target_coords.Item3 == -1 && target_coords.Item4 == EnumSide.None)
                    {
                        buttonNext.IsEnabled = false;
                    }

                    // Show target controls
                    stackPanelTargetControls.Visibility = System.Windows.Visibility.Visible;
                    // The target controls belong to this page only. Click_Next hides them on
                    // moving to the building page and Click_Back hides them on moving back to the
                    // limitation page.
                    break;

                case EnumCurrentPage.buildingPage:
                    framePage.Content = building;

                    // Hide the Next button
                    buttonNext.Visibility = System.Windows.Visibility.Hidden;
                    // The Next button and its border are hidden together here. Click_Back and
                    // buttonNewStart_Click show them together again.
                    borderButtonNext.Visibility = System.Windows.Visibility.Hidden;

                    // Hide target controls and show building controls
                    stackPanelTargetControls.Visibility = System.Windows.Visibility.Hidden;
                    // From here on the window's floor and list buttons drive the map page through
                    // the public delegates.
                    stackPanelbuildingControls.Visibility = System.Windows.Visibility.Visible;
                    break;

                default:
                    // The default branch covers the intro page and any other value by showing the
                    // intro page.
                    framePage.Content = intro;
                    break;
            }

            // Update rectangles
            RefreshRectangles(current_page);
        }

        /// <summary>
        /// Function for Back button that moves page backward and sets correct rectangle highlight
        /// </summary>
        private void Click_Back(object sender, RoutedEventArgs e)
        {
            // Move page backward
            current_page = current_page - 1;

            // Set visibility and loaded page to current one
            buttonNext.IsEnabled = true;
            // Unlike Click_Next, this handler runs no page checks, so after any step back Next is
            // enabled on every page.
            switch (current_page)
            {
                case EnumCurrentPage.introPage:
                    framePage.Content = intro;

                    // Hide back and new start buttons
                    buttonBack.Visibility = System.Windows.Visibility.Hidden;
                    // Back on the first page there is nothing to go back to or restart from, so
                    // both buttons and their borders vanish.
                    borderButtonBack.Visibility = System.Windows.Visibility.Hidden;
                    buttonNewStart.Visibility = System.Windows.Visibility.Hidden;
                    borderButtonNewStart.Visibility = System.Windows.Visibility.Hidden;
                    break;

                case EnumCurrentPage.limitationPage:
                    framePage.Content = limitation;

                    // Hide target controls
                    stackPanelTargetControls.Visibility = System.Windows.Visibility.Hidden;
                    // Leaving the target page backwards removes its controls. The limitation page
                    // has no extra panel.
                    break;

                case EnumCurrentPage.targetPage:
                    framePage.Content = target;

                    // Show the Next button
                    buttonNext.Visibility = System.Windows.Visibility.Visible;
                    // Coming back from the building page, the Next button hidden there reappears,
                    // and the building controls give way to the target controls.
                    borderButtonNext.Visibility = System.Windows.Visibility.Visible;

                    // Show target controls and hide building controls
                    stackPanelTargetControls.Visibility = System.Windows.Visibility.Visible;
                    stackPanelbuildingControls.Visibility = System.Windows.Visibility.Hidden;
                    break;

                default:
                    framePage.Content = intro;
                    break;
            }

            // Update rectangles
            RefreshRectangles(current_page);
        }

        /// <summary>
        /// Button which resets a program and starts all over
        /// </summary>
        private void buttonNewStart_Click(object sender, RoutedEventArgs e)
        {
            // Set page
            current_page = EnumCurrentPage.introPage;

            // Reset limitation
            binding.limitation = GlobConst.STRING_DEFAULT_LIMITATION;
            // The limitation and target go back to the same defaults that Click_Next checks, so
            // after a restart Next is disabled again on those pages.
            binding.limitation_enum = EnumPersonLimitation.None;

            // Reset target
            binding.target = GlobConst.STRING_DEFAULT_TARGET;
            // This is the no-target value tested in Click_Next.
            binding.target_coords = (-1, -1, -1, EnumSide.None);

            // Load intro page, Enable next, show buttons and hide target and building controls
            framePage.Content = intro;
            // Every control that Click_Next or Click_Back can change is put back to its intro-page
            // state, because the restart can be triggered from any page.
            buttonBack.Visibility = System.Windows.Visibility.Hidden;
            borderButtonBack.Visibility = System.Windows.Visibility.Hidden;
            buttonNext.IsEnabled = true;
            buttonNext.Visibility = System.Windows.Visibility.Visible;
            borderButtonNext.Visibility = System.Windows.Visibility.Visible;
            buttonNewStart.Visibility = System.Windows.Visibility.Hidden;
            borderButtonNewStart.Visibility = System.Windows.Visibility.Hidden;
            stackPanelTargetControls.Visibility = System.Windows.Visibility.Hidden;
            stackPanelbuildingControls.Visibility = System.Windows.Visibility.Hidden;

            // Update rectangles
            RefreshRectangles(current_page);
        }

        /// <summary>
        /// function when you change value of TextBoxRows and TextBoxColumns
        /// </summary>
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // One handler serves both size boxes and can run before all three controls exist, so
            // it does nothing until they all do.
            if (textBoxColumns != null && textBoxRows != null && gridBuildingEdit != null)
            {
                // A valid edit replaces buildingEdit with a new Building of the new size, so
                // blocks placed in the old one are no longer in it. Only FormatException is
                // caught. Non-numeric or empty text collapses the grid, while buildingEdit keeps
                // its previous value, because the parse throws before the constructor runs.
                try
                {
                    // Create new building design.
                    buildingEdit = new Building(GlobConst.MAX_FLOORS, int.Parse(textBoxRows.Text), int.Parse(textBoxColumns.Text));

                    // Re-Set grid rows and columns
                    ChangeRowsAndColsGridbuildingEdit(int.Parse(textBoxRows.Text), int.Parse(textBoxColumns.Text));
                }
                catch (FormatException)
                {
                    // Zero rows and columns remove every definition, leaving the grid as the
                    // single implicit cell WPF uses when a grid has no definitions.
                    ChangeRowsAndColsGridbuildingEdit(0, 0);
                }
            }
        }


        /// <summary>
        /// function when you change value of TextBoxFloor
        /// </summary>
        private void TextBox_FloorChanged(object sender, EventArgs e)
        {
            if (textBoxFloor != null)
            {
                // The text is parsed several times, and the empty catch swallows any parse
                // failure, so non-numeric input changes nothing and shows no message.
                try
                {
                    // If floor is within the allowed range
                    if (int.Parse(textBoxFloor.Text) < GlobConst.MAX_FLOORS && int.Parse(textBoxFloor.Text) >= 0)
                    {
                        // Update layout for current floor
                        UpdateLayoutGridbuildingEdit(int.Parse(textBoxFloor.Text));

                        // Update background
                        if (gridbuildingEditBackground != null)
                        {
                            // The background list is indexed by floor, so
                            // IMAGE_BUILDING_EDITOR_BACKGROUND needs an entry for each floor from
                            // 0 to MAX_FLOORS - 1. Otherwise the exception is swallowed and the
                            // old background stays.
                            gridbuildingEditBackground.Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_BUILDING_EDITOR_BACKGROUND[int.Parse(textBoxFloor.Text)])));
                        }
                    }
                    else
                    {
                        // An out-of-range floor only produces a warning. The grid keeps showing
                        // the floor that was drawn before.
                        MessageBox.Show("Warning: Floor is out of range.");
                    }
                }
                catch { }
            }
        }

        /// <summary>
        /// function for changing layout rows and columns of gridbuildingEdit 
        /// </summary>
        /// <param name="new_rows"> new rows </param>
        /// <param name="new_cols"> new columns </param>
        private void ChangeRowsAndColsGridbuildingEdit(int new_rows, int new_cols)
        {
            // Change rows
            if (new_rows > gridbuildingRows.Count())
            {
                // Growing appends star-sized definitions, so each row takes an equal share. The
                // same object is added to both the list and the grid, which keeps their counts
                // equal.
                for (int i = gridbuildingRows.Count(); i < new_rows; i++)
                {
                    RowDefinition row = new RowDefinition { Height = new GridLength(1, GridUnitType.Star) };

                    gridbuildingRows.Add(row);
                    gridBuildingEdit.RowDefinitions.Add(gridbuildingRows[i]);
                }
            }
            else if (new_rows < gridbuildingRows.Count())
            {
                // Shrinking removes from the end of both, so the remaining rows keep their indices
                // and the blocks drawn in them stay where they are.
                for (int i = gridbuildingRows.Count(); i > new_rows; i--)
                {
                    gridBuildingEdit.RowDefinitions.RemoveAt(gridBuildingEdit.RowDefinitions.Count() - 1);
                    gridbuildingRows.RemoveAt(gridbuildingRows.Count() - 1);
                }
            }

            // Change columns
            if (new_cols > gridBuildingColumns.Count())
            {
                // Columns grow the same way as rows: equal star widths, with the list and the grid
                // kept in step.
                for (int i = gridBuildingColumns.Count(); i < new_cols; i++)
                {
                    ColumnDefinition column = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };

                    gridBuildingColumns.Add(column);
                    gridBuildingEdit.ColumnDefinitions.Add(gridBuildingColumns[i]);
                }
            }
            else if (new_cols < gridBuildingColumns.Count())
            {
                // Columns shrink from the end, exactly like rows above.
                for (int i = gridBuildingColumns.Count(); i > new_cols; i--)
                {
                    gridBuildingEdit.ColumnDefinitions.RemoveAt(gridBuildingEdit.ColumnDefinitions.Count() - 1);
                    gridBuildingColumns.RemoveAt(gridBuildingColumns.Count() - 1);
                }
            }

            // Re-Set the size of the gridbuildingEdit
            gridBuildingEdit.Width = double.NaN;
            // NaN means automatic size in WPF. Clearing both sizes lets the grid stretch to its
            // space again, and UpdateLayout then measures it, so ActualWidth and ActualHeight
            // reflect the available area rather than a size fixed on an earlier call.
            gridBuildingEdit.Height = double.NaN;

            gridBuildingEdit.UpdateLayout();

            // Computes the cell size along each axis, and the larger one is cut back so the cells
            // become square. For example, 800 by 600 pixels with 10 columns and 10 rows gives 80
            // and 60, so Width becomes 60 * 10 = 600 and each cell is 60 by 60.
            double width = gridBuildingEdit.ActualWidth / gridBuildingColumns.Count();
            double height = gridBuildingEdit.ActualHeight / gridbuildingRows.Count();

            // With zero rows and zero columns both divisions give infinity or NaN, so neither
            // comparison holds. Equal sizes behave the same, and in both cases the grid stays
            // auto-sized.
            if (width > height)
            {
                gridBuildingEdit.Width = height * gridBuildingColumns.Count();
            }
            else if (width < height)
            {
                gridBuildingEdit.Height = width * gridbuildingRows.Count();
            }

            // A second layout pass applies the new Width or Height. After it, TransformCoordinates
            // and CreateBlock's wall thickness read the squared size.
            gridBuildingEdit.UpdateLayout();
        }

        /// <summary>
        /// function when you click on gridbuildingEdit
        /// </summary>
        private void buildingGridEditVersion_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // The position is taken relative to the grid, so (0, 0) is its top-left corner
            // wherever the grid sits in the window.
            Point p = e.GetPosition(gridBuildingEdit);

            // TransformCoordinates returns the column first. The calls below pass array_p[1] as
            // the row and array_p[0] as the column, and the label shows the column before the row.
            int[] array_p = TransformCoordinates(p);

            textBlockCoords.Text = array_p[0].ToString() + ", " + array_p[1].ToString();

            // Chooses what the click does: stamp the template, take part in a two-click room, or
            // delete. Because the toggles keep the flags exclusive, at most one of the later
            // branches applies.
            if (!createRoomEnabled && !deleteBlockEnabled)
            {
                CreateBlock(array_p[1], array_p[0], blockExample);
            }
            else if (createRoomEnabled)
            {
                if(is_first_click)
                {
                    // Uses the same cell arithmetic as TransformCoordinates. For example, a click
                    // at y 130 on a 600-pixel grid of 10 rows gives row (int)(130 / 60) = 2.
                    first_click_row = (int)(p.Y / (gridBuildingEdit.ActualHeight / gridbuildingRows.Count()));
                    first_click_column = (int)(p.X / (gridBuildingEdit.ActualWidth / gridBuildingColumns.Count()));

                    // The first click also paints a top-left corner block so the chosen origin is
                    // visible. CreateRoom redraws that cell with the same corner shape on the
                    // second click.
                    is_first_click = false;

                    // create first corner
                    CreateBlock(first_click_row, first_click_column, new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None }));
                }
                else
                {
                    // The second click gives the opposite corner, and the room size is its
                    // difference from the first. A click at row 5, column 7 after row 2, column 3
                    // gives sizes 3 and 4, so the room covers rows 2 to 5 and columns 3 to 7
                    // inclusive.
                    int last_column = (int)(p.X / (gridBuildingEdit.ActualWidth / gridBuildingColumns.Count()));
                    int last_row = (int)(p.Y / (gridBuildingEdit.ActualHeight / gridbuildingRows.Count()));

                    // Create room 
                    CreateRoom(0, first_click_row, first_click_column, last_row - first_click_row, last_column - first_click_column);

                    // This is reset whether CreateRoom returned true or false, so a failed room
                    // simply starts over at the next click.
                    is_first_click = true;
                }
            }
            else if (deleteBlockEnabled)
            {
                // Same row-then-column order as the stamp branch.
                DeleteBlock(array_p[1], array_p[0]);
            }
        }


        /// <summary>
        /// Converts a point into [column, row] by dividing by the current cell size and truncating.
        /// For example, x 250 on an 800-pixel grid of 10 columns falls in column (int)(250 / 80) =
        /// 3. Only points inside the grid give valid indices.
        /// </summary>
        public int[] TransformCoordinates(Point point)
        {
            // this function retrieves rows and columns 
            int column = (int)(point.X / (gridBuildingEdit.ActualWidth / gridBuildingColumns.Count()));
            int row = (int)(point.Y / (gridBuildingEdit.ActualHeight / gridbuildingRows.Count()));

            return new int[2] { column, row };
        }

        /// <summary>
        /// function that shows and hides gridbuildingEdit 
        /// </summary>
        private void HideShowGrid_Click(object sender, RoutedEventArgs e)
        {
            // Hidden keeps the grid's layout space, so toggling it neither resizes nor reflows the
            // editor. While hidden, the grid receives no mouse clicks.
            if (gridBuildingEdit.Visibility == System.Windows.Visibility.Hidden)
            {
                // show grid
                gridBuildingEdit.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                // hide grid
                gridBuildingEdit.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// function that shows and hides Gridlines in gridbuildingEdit 
        /// </summary>
        private void HideShowGridLines_Click(object sender, RoutedEventArgs e)
        {
            // Toggles only WPF's built-in dashed lines between cells. Blocks and their borders are
            // unaffected.
            if (gridBuildingEdit.ShowGridLines == true)
            {
                // hide gridlines
                gridBuildingEdit.ShowGridLines = false;
            }
            else
            {
                // show gridlines
                gridBuildingEdit.ShowGridLines = true;
            }
        }

        /// <summary>
        /// The presets replace blockExample entirely and reset its type to Empty; this one has no
        /// wall on any side. Indexes 0 to 3 are left, top, right and bottom, as the Thickness built
        /// from them in ExampleUpdateLayout shows. Indexes 4 and 5 stay Wall here.
        /// </summary>
        private void ButtonEmptyBlock_Click(object sender, RoutedEventArgs e)
        {
            blockExample = new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.None, EnumBorderType.None, EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None });
            ExampleUpdateLayout();
        }

        /// <summary>
        /// Wall preset: the only side wall is index 1, the top edge. The rotation buttons move it
        /// to another side.
        /// </summary>
        private void ButtonWall_Click(object sender, RoutedEventArgs e)
        {
            blockExample = new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None });
            ExampleUpdateLayout();
        }

        /// <summary>
        /// Corner preset: walls on the left (0) and the top (1), the same shape CreateRoom uses for
        /// a room's top-left corner.
        /// </summary>
        private void ButtonCorner_Click(object sender, RoutedEventArgs e)
        {
            blockExample = new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None });
            ExampleUpdateLayout();
        }

        private void ButtonDoor_Click(object sender, RoutedEventArgs e)
        {
            // Edits the current template in place, turning its top edge into a door and keeping
            // its type and other edges. A door edge gets no border thickness, because only Wall
            // counts there.
            blockExample.borders[1] = EnumBorderType.Door;
            ExampleUpdateLayout();
        }

        private void ButtonStairsHorizontal_Click(object sender, RoutedEventArgs e)
        {
            // The stairs, escalator and person buttons change only the template's type and keep
            // its edges. A block has one type, so each click replaces the previous one.
            blockExample.blockType = EnumBlockType.Stairs_horizontal;
            ExampleUpdateLayout();
        }

        private void ButtonStairsVertical_Click(object sender, RoutedEventArgs e)
        {
            // The vertical variants use the same picture as the horizontal ones, turned 90 degrees
            // when drawn.
            blockExample.blockType = EnumBlockType.Stairs_vertical;
            ExampleUpdateLayout();
        }

        private void ButtonEscalatorHorizontal_Click(object sender, RoutedEventArgs e)
        {
            blockExample.blockType = EnumBlockType.Escalator_horizontal;
            ExampleUpdateLayout();
        }

        private void ButtonEscalatorVertical_Click(object sender, RoutedEventArgs e)
        {
            blockExample.blockType = EnumBlockType.Escalator_vertical;
            ExampleUpdateLayout();
        }

        private void ButtonPersonStanding_Click(object sender, RoutedEventArgs e)
        {
            // Once CreateBlock places a Person block, that block also sets buildingEdit.start.
            blockExample.blockType = EnumBlockType.Person;
            ExampleUpdateLayout();
        }

        /// <summary>
        /// function for create Lift 
        /// </summary>
        private void ButtonLift_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the four side edges but sets indexes 4 and 5 to None. CreateBlock then draws
            // the block with COLOR_UP_DOWN_EMPTY.
            blockExample = new Block(EnumBlockType.Lift, new EnumBorderType[] { blockExample.borders[0], blockExample.borders[1], blockExample.borders[2], blockExample.borders[3], EnumBorderType.None, EnumBorderType.None, EnumBorderType.None });
            ExampleUpdateLayout();
        }

        /// <summary>
        /// function for create kiosk
        /// </summary>
        private void ButtonKiosk_Click(object sender, RoutedEventArgs e)
        {
            // Keeps the four side edges and resets indexes 4 to 6 to the values the plain presets
            // use.
            blockExample = new Block(EnumBlockType.Kiosk, new EnumBorderType[] { blockExample.borders[0], blockExample.borders[1], blockExample.borders[2], blockExample.borders[3], EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None });
            ExampleUpdateLayout();
        }

        /// <summary>
        /// Redraws the preview cell from blockExample. A Border gets thickness only on its Wall
        /// sides, then one image is added per door edge and one for the block type, all stacked in
        /// the single cell in the order they are added.
        /// </summary>
        public void ExampleUpdateLayout()
        {
            // The preview is drawn anew each time, so the icons of the previous example go first.
            gridBlockExample.Children.Clear();

            // Wall width scales with the preview height. If BORDER_THICKNESS were 12, a 120-pixel
            // preview would give 10-pixel walls; the cast truncates, so a very small preview gets
            // 0-wide walls.
            int thickness = (int)(gridBlockExample.ActualHeight / GlobConst.BORDER_THICKNESS);
            Border newBorder = new Border()
            {
                Background = GlobConst.COLOR_BLOCK_EDIT_BACKGROUND,
                BorderBrush = GlobConst.COLOR_BLOCK_BORDER_BRUSH,
                BorderThickness = new Thickness(blockExample.borders[0] == EnumBorderType.Wall ? thickness : 0, blockExample.borders[1] == EnumBorderType.Wall ? thickness : 0, blockExample.borders[2] == EnumBorderType.Wall ? thickness : 0, blockExample.borders[3] == EnumBorderType.Wall ? thickness : 0)
            };
            Grid.SetRow(newBorder, 0);
            Grid.SetColumn(newBorder, 0);
            gridBlockExample.Children.Add(newBorder);

            // This layout pass gives gridBlockExample its measured size before
            // ImageAddChildrenExample uses ActualWidth and ActualHeight as the rotation centre.
            gridBlockExample.UpdateLayout();

            // Each door edge gets the door picture rotated onto it: 0 degrees for the top, 90 for
            // the right, 180 for the bottom and 270 for the left, matching indexes 1, 2, 3 and 0.
            if (blockExample.borders[1] == EnumBorderType.Door)
            {
                Image door_top = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_DOOR_PATH))),
                };
                ImageAddChildrenExample(door_top, 0);
            }
            if (blockExample.borders[2] == EnumBorderType.Door)
            {
                Image door_right = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_DOOR_PATH))),
                };
                ImageAddChildrenExample(door_right, 90);

            }
            if (blockExample.borders[3] == EnumBorderType.Door)
            {
                Image door_down = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_DOOR_PATH))),
                };
                ImageAddChildrenExample(door_down, 180);
            }
            if (blockExample.borders[0] == EnumBorderType.Door)
            {
                Image door_left = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_DOOR_PATH))),
                };
                ImageAddChildrenExample(door_left, 270);
            }
            // Type pictures follow the doors. The lift, kiosk and person pictures are never
            // rotated.
            if (blockExample.blockType == EnumBlockType.Stairs_horizontal)
            {
                Image stairs_left = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_STAIRS_PATH))),
                };
                ImageAddChildrenExample(stairs_left, 0);
            }
            if (blockExample.blockType == EnumBlockType.Stairs_vertical)
            {
                Image stairs_left = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_STAIRS_PATH))),
                };
                ImageAddChildrenExample(stairs_left, 90);
            }
            if (blockExample.blockType == EnumBlockType.Lift)
            {
                Image lift = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_LIFT_PATH))),
                };
                ImageAddChildrenExample(lift, 0);
            }
            if (blockExample.blockType == EnumBlockType.Kiosk)
            {
                Image kiosk = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_KIOSK_PATH))),
                };
                ImageAddChildrenExample(kiosk, 0);
            }
            if (blockExample.blockType == EnumBlockType.Escalator_horizontal)
            {
                Image escalator_left = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_ESCALATOR_PATH))),
                };
                ImageAddChildrenExample(escalator_left, 0);
            }
            if (blockExample.blockType == EnumBlockType.Escalator_vertical)
            {
                Image escalator_top_bottom = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_ESCALATOR_PATH))),
                };
                ImageAddChildrenExample(escalator_top_bottom, 90);
            }
            if (blockExample.blockType == EnumBlockType.Person)
            {
                Image person_standing = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_PERSON_PATH))),
                };
                ImageAddChildrenExample(person_standing, 0);
            }
        }
        /// <summary>
        /// Rotates about the preview's centre, so a 90-degree turn keeps the image inside the cell.
        /// </summary>
        private void ImageAddChildrenExample(Image img, int degree)
        {
            RotateTransform rt = new RotateTransform(degree, gridBlockExample.ActualWidth / 2, gridBlockExample.ActualHeight / 2);
            img.RenderTransform = rt;
            Grid.SetRow(img, 0);
            Grid.SetColumn(img, 0);
            gridBlockExample.Children.Add(img);
        }
        /// <summary>
        /// Same as ImageAddChildrenExample, but the centre comes from the cell's Border. That
        /// border must already be laid out, which CreateBlock ensures before calling this.
        /// </summary>
        private void ImageAddChildren(Image img, Border b, int degree, int row, int col)
        {
            RotateTransform rt = new RotateTransform(degree, b.ActualWidth / 2, b.ActualHeight / 2);
            img.RenderTransform = rt;
            Grid.SetRow(img, row);
            Grid.SetColumn(img, col);
            gridBuildingEdit.Children.Add(img);
        }

        /// <summary>
        /// function for rotation of block borders to the right 
        /// </summary>
        private void RotationRight_Click(object sender, RoutedEventArgs e)
        {
            // The rotation itself is done by Block, and only the result is redrawn. Placed blocks
            // are copies and do not turn with it.
            blockExample.RotateBordersRight();
            ExampleUpdateLayout();
        }
        /// <summary>
        /// function for rotation of block borders to the left 
        /// </summary>
        private void RotationLeft_Click(object sender, RoutedEventArgs e)
        {
            blockExample.RotateBordersLeft();
            ExampleUpdateLayout();
        }

        /// <summary>
        /// function for putting blocks into gridbuildingEdit 
        /// </summary>
        private void CreateBlock(int row, int column, Block block)
        {
            // Stores a copy with its own borders array from ToArray, so later edits to the
            // template do not leak into placed blocks. The floor is parsed from textBoxFloor on
            // every call. Non-numeric text, or a row or column outside the building, throws here
            // before the grid is touched, and CreateRoom catches exactly that.
            if (textBoxFloor.Text != null)
            {
                // add block to the designed buildingEdit
                buildingEdit.building[int.Parse(textBoxFloor.Text), row, column] = new Block(block.blockType, block.borders.ToArray());
            }

            // delete earlier versions of blocks
            UIElement element1 = gridBuildingEdit.Children.Cast<UIElement>().FirstOrDefault(e => Grid.GetColumn(e) == column && Grid.GetRow(e) == row);

            // Removes every element already in the cell, meaning the old Border and any door or
            // type images, one at a time until none is left. Without this, redrawing a cell would
            // stack layers.
            while (element1 != null)
            {
                gridBuildingEdit.Children.Remove(element1);
                element1 = gridBuildingEdit.Children.Cast<UIElement>().FirstOrDefault(e => Grid.GetColumn(e) == column && Grid.GetRow(e) == row);
            }

            // Walls scale with the cell height. A 600-pixel grid with 10 rows and a
            // BORDER_THICKNESS of 12 gives (int)(600 / 120) = 5 pixels.
            int thickness = (int)(gridBuildingEdit.ActualHeight / (GlobConst.BORDER_THICKNESS * gridBuildingEdit.RowDefinitions.Count()));
            Border newBorder = new Border()
            {
                Background = GlobConst.COLOR_BLOCK_EDIT_BACKGROUND,
                BorderBrush = GlobConst.COLOR_BLOCK_BORDER_BRUSH,
                BorderThickness = new Thickness(block.borders[0] == EnumBorderType.Wall ? thickness : 0, block.borders[1] == EnumBorderType.Wall ? thickness : 0, block.borders[2] == EnumBorderType.Wall ? thickness : 0, block.borders[3] == EnumBorderType.Wall ? thickness : 0)
            };
            Grid.SetRow(newBorder, row);
            Grid.SetColumn(newBorder, column);
            gridBuildingEdit.Children.Add(newBorder);


            // Lays out newBorder so ImageAddChildren can use its real ActualWidth and ActualHeight
            // as rotation centres.
            gridBuildingEdit.UpdateLayout();

            // The door and type images follow the same index-to-angle mapping as in
            // ExampleUpdateLayout, but they are placed in this block's row and column.
            if (block.borders[1] == EnumBorderType.Door)
            {
                Image door_top = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_DOOR_PATH))),
                };
                ImageAddChildren(door_top, newBorder, 0, row, column);

            }
            if (block.borders[2] == EnumBorderType.Door)
            {
                Image door_right = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_DOOR_PATH))),
                };
                ImageAddChildren(door_right, newBorder, 90, row, column);
            }
            if (block.borders[3] == EnumBorderType.Door)
            {
                Image door_down = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_DOOR_PATH))),
                };
                ImageAddChildren(door_down, newBorder, 180, row, column);
            }
            if (block.borders[0] == EnumBorderType.Door)
            {
                Image door_left = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_DOOR_PATH))),
                };
                ImageAddChildren(door_left, newBorder, 270, row, column);
            }
            if (block.blockType == EnumBlockType.Stairs_horizontal)
            {
                Image stairs = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_STAIRS_PATH))),
                };
                ImageAddChildren(stairs, newBorder, 0, row, column);
            }
            if (block.blockType == EnumBlockType.Stairs_vertical)
            {
                Image stairs = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_STAIRS_PATH))),
                };
                ImageAddChildren(stairs, newBorder, 90, row, column);
            }
            if (block.blockType == EnumBlockType.Lift)
            {
                Image lift = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_LIFT_PATH))),
                };
                ImageAddChildren(lift, newBorder, 0, row, column);
            }
            if (block.blockType == EnumBlockType.Kiosk)
            {
                Image kiosk = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_KIOSK_PATH))),
                };
                ImageAddChildren(kiosk, newBorder, 0, row, column);
            }
            if (block.blockType == EnumBlockType.Escalator_horizontal)
            {
                Image escalator_left = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_ESCALATOR_PATH))),
                };
                ImageAddChildren(escalator_left, newBorder, 0, row, column);
            }
            if (block.blockType == EnumBlockType.Escalator_vertical)
            {
                Image escalator_top_bottom = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_ESCALATOR_PATH))),
                };
                ImageAddChildren(escalator_top_bottom, newBorder, 90, row, column);
            }
            if (block.blockType == EnumBlockType.Person)
            {
                Image person_standing = new Image()
                {
                    Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_PERSON_PATH))),
                };
                ImageAddChildren(person_standing, newBorder, 0, row, column);
            }
            // Picks the background from indexes 4 and 5. None on 4 gives COLOR_UP_EMPTY, and None
            // on 5 then overrides it with COLOR_DOWN_EMPTY. Both None ends with
            // COLOR_UP_DOWN_EMPTY because that check runs last, and Wall on both keeps
            // COLOR_BLOCK_EDIT_BACKGROUND.
            if (block.borders[4] == EnumBorderType.None)
            {
                newBorder.Background = GlobConst.COLOR_UP_EMPTY;
            }
            if (block.borders[5] == EnumBorderType.None)
            {
                newBorder.Background = GlobConst.COLOR_DOWN_EMPTY;
            }
            if (block.borders[4] == EnumBorderType.None && block.borders[5] == EnumBorderType.None)
            {
                newBorder.Background = GlobConst.COLOR_UP_DOWN_EMPTY;
            }

            // If we add person, we will set up start in the building class 
            if (block.blockType == EnumBlockType.Person)
            {
                // Placing a person records floor, row and column as the building's start; the side
                // is set separately by ButtonStartBlock_Click. UpdateLayoutGridbuildingEdit
                // replays CreateBlock, so redrawing a floor that holds a person sets the start
                // again.
                buildingEdit.start.Item1 = int.Parse(textBoxFloor.Text);
                buildingEdit.start.Item2 = row;
                buildingEdit.start.Item3 = column;
            }

            // The final layout pass shows the new background before the next click is handled.
            newBorder.UpdateLayout();
        }

        /// <summary>
        /// function that deletes blocks from gridbuildingEdit and from buildingEdit array 
        /// </summary>
        private void DeleteBlock(int row, int column)
        {
            // Uses the same removal loop as CreateBlock, then sets the model cell to null so
            // SaveBuilding skips it. The floor again comes from textBoxFloor.
            UIElement element1 = gridBuildingEdit.Children.Cast<UIElement>().FirstOrDefault(e => Grid.GetColumn(e) == column && Grid.GetRow(e) == row);

            while (element1 != null)
            {
                gridBuildingEdit.Children.Remove(element1);
                element1 = gridBuildingEdit.Children.Cast<UIElement>().FirstOrDefault(e => Grid.GetColumn(e) == column && Grid.GetRow(e) == row);
            }

            buildingEdit.building[int.Parse(textBoxFloor.Text), row, column] = null;

        }

        /// <summary>
        /// Draws a rectangular room whose corners are (start_height, start_width) and (start_height
        /// + size_height, start_width + size_width), both inclusive. Each CreateBlock writes to the
        /// floor shown in textBoxFloor. For example, start (2, 3) with sizes 2 and 3 puts corners
        /// at (2,3), (2,6), (4,3) and (4,6), top and bottom edges at columns 4 and 5, side edges at
        /// row 3 and the interior at (3,4) and (3,5).
        /// </summary>
        public bool CreateRoom(int start_floor, int start_height, int start_width, int size_height, int size_width)
        {
            try
            {
                // The corners come first. Each corner and edge shape has walls only on its outward
                // sides.
                CreateBlock(start_height, start_width, new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None }));
                CreateBlock(start_height, start_width + size_width, new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None }));
                CreateBlock(start_height + size_height, start_width, new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.Wall, EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None }));
                CreateBlock(start_height + size_height, start_width + size_width, new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None }));
                // These loops start at 1 and stop before the size, so edges exclude the corners.
                // With a size of 0 or 1 they do not run.
                for (int i = 1; i < size_width; i++)
                {
                    CreateBlock(start_height, start_width + i, new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None }));
                }
                for (int i = 1; i < size_width; i++)
                {
                    CreateBlock(start_height + size_height, start_width + i, new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.None, EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None }));
                }
                for (int i = 1; i < size_height; i++)
                {
                    CreateBlock(start_height + i, start_width, new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.Wall, EnumBorderType.None, EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None }));
                }
                for (int i = 1; i < size_height; i++)
                {
                    CreateBlock(start_height + i, start_width + size_width, new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None }));
                }

                // Interior blocks are open on all four sides.
                for (int h = 1; h < size_height; h++)
                {
                    for (int w = 1; w < size_width; w++)
                    {
                        CreateBlock(start_height + h, start_width + w, new Block(EnumBlockType.Empty, new EnumBorderType[] { EnumBorderType.None, EnumBorderType.None, EnumBorderType.None, EnumBorderType.None, EnumBorderType.Wall, EnumBorderType.Wall, EnumBorderType.None }));
                    }
                }
            }
            catch
            {
                // Any exception, such as an index outside the building or bad floor text, ends the
                // room at that point. Blocks already drawn stay, and the method returns false.
                MessageBox.Show("Error: building index is out of range.");
                return false;
            }
            return true;
        }

        private void ButtonCreateRoom_Click(object sender, RoutedEventArgs e)
        {
            // Turning room mode on forces delete mode off, and both captions are rewritten so the
            // buttons show the current state.
            if (createRoomEnabled == false)
            {
                createRoomEnabled = true;
                buttonCreateRoom.Content = "Tvoření místností: Zapnuto";

                deleteBlockEnabled = false;
                buttonDeleteBlock.Content = "Mazání bloků: Vypnuto";
            }
            else
            {
                createRoomEnabled = false;
                buttonCreateRoom.Content = "Tvoření místností: Vypnuto";
            }
        }

        private void ButtonDeleteBlock_Click(object sender, RoutedEventArgs e)
        {
            // Turning delete mode on switches room mode off and resets is_first_click. A room
            // whose first corner was already clicked is dropped, and the next room starts with a
            // fresh first click.
            if (deleteBlockEnabled == false)
            {
                deleteBlockEnabled = true;
                buttonDeleteBlock.Content = "Mazání bloků: Zapnuto";

                createRoomEnabled = false;
                buttonCreateRoom.Content = "Tvoření místností: Vypnuto";
                is_first_click = true;
            }
            else
            {
                deleteBlockEnabled = false;
                buttonDeleteBlock.Content = "Mazání bloků: Vypnuto";
            }
        }

        /// <summary>
        /// function that loads current edited building on current floor 
        /// </summary>
        private void UpdateLayoutGridbuildingEdit(int floor)
        {
            // Clears the whole grid and replays CreateBlock for every non-null block on the floor.
            // CreateBlock writes back to the floor parsed from textBoxFloor, so callers must have
            // that box showing the same floor first. The loops use the building's own row and
            // column counts, which need to fit the grid's definitions.
            if (gridBuildingEdit != null)
            {
                gridBuildingEdit.Children.Clear();

                for (int row = 0; row < buildingEdit.building.GetLength(1); row++)
                {
                    for (int col = 0; col < buildingEdit.building.GetLength(2); col++)
                    {
                        if (buildingEdit.building[floor, row, col] != null)
                        {
                            CreateBlock(row, col, buildingEdit.building[floor, row, col]);
                        }
                    }
                }

                gridBuildingEdit.UpdateLayout();

            }
        }

        /// <summary>
        /// triggers building saving 
        /// </summary>
        private void ButtonSaveBuilding_Click(object sender, RoutedEventArgs e)
        {
            // File and serialization errors are shown in a message box instead of escaping the
            // click handler.
            try
            {
                SaveBuilding();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        /// <summary>
        /// triggers building loading 
        /// </summary>
        private void ButtonLoadbuilding_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The file name is the text in textBoxLoad plus .json, inside the save folder. Any
                // exception thrown while loading reaches the catch below, leaving the editor
                // unchanged.
                Building loadedBuilding = utils.LoadBuilding(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.SAVE_BUILDING_PATH, textBoxLoad.Text + ".json"));

                // The sizes go into the text boxes first: their TextChanged handler replaces
                // buildingEdit with an empty building.
                textBoxRows.Text = loadedBuilding.y_size.ToString();
                textBoxColumns.Text = loadedBuilding.x_size.ToString();

                buildingEdit = loadedBuilding;

                // Sizes the grid explicitly from the loaded building, with y_size as rows and
                // x_size as columns, whether or not the text assignments raised TextChanged.
                ChangeRowsAndColsGridbuildingEdit(loadedBuilding.y_size, loadedBuilding.x_size);

                // The floor box is set to 0 before the redraw because CreateBlock parses this box
                // for the floor index it writes to.
                textBoxFloor.Text = 0.ToString();

                UpdateLayoutGridbuildingEdit(0);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }

        private void SaveBuilding()
        {
            // Flattens the non-null blocks into a list in floor, row, column order. Each block is
            // stamped with its position in f, y and x so the file can rebuild the 3-D array. The
            // stamping changes the blocks held in buildingEdit itself.
            List<Block> list = new List<Block>();
            for (int i = 0; i < buildingEdit.building.GetLength(0); i++)
            {
                for (int j = 0; j < buildingEdit.building.GetLength(1); j++)
                {
                    for (int k = 0; k < buildingEdit.building.GetLength(2); k++)
                    {
                        if (buildingEdit.building[i, j, k] != null)
                        {
                            buildingEdit.building[i, j, k].f = i;
                            buildingEdit.building[i, j, k].y = j;
                            buildingEdit.building[i, j, k].x = k;
                            list.Add(buildingEdit.building[i, j, k]);
                        }
                    }
                }
            }
            // Besides the blocks, the file carries the floor count, both sizes and the start
            // position with its side.
            JsonBuilding jsonBuilding = new JsonBuilding(list, buildingEdit.floors, buildingEdit.y_size, buildingEdit.x_size, buildingEdit.start);
            // The file is named after textBoxSave, and CreateText overwrites an existing file of
            // the same name. The using block closes the file even if serialization throws.
            using (StreamWriter file = File.CreateText(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.SAVE_BUILDING_PATH, textBoxSave.Text + ".json")))
            {
                // Uses the default serializer settings, writing straight to the open stream.
                JsonSerializer serializer = new JsonSerializer();
                serializer.Serialize(file, jsonBuilding);
            }
        }

        private void ButtonStartBlock_Click(object sender, RoutedEventArgs e)
        {
            // One handler serves four buttons, told apart by the sender's Name; a name that
            // matches none leaves the side unchanged. Only Item4 changes here, since floor, row
            // and column come from placing a person block.
            Button button = sender as Button;
            string buttonName = button.Name;

            if (buttonName == "buttonStartBlockLeft")
            {
                buildingEdit.start.Item4 = EnumSide.Left;
            }
            if (buttonName == "buttonStartBlockUp")
            {
                buildingEdit.start.Item4 = EnumSide.Up;
            }
            if (buttonName == "buttonStartBlockRight")
            {
                buildingEdit.start.Item4 = EnumSide.Right;
            }
            if (buttonName == "buttonStartBlockDown")
            {
                buildingEdit.start.Item4 = EnumSide.Down;
            }
        }
    }
}
