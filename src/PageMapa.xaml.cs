/*
 * Draws the building map for the chosen goal and sends the route to the device. Page_Loaded fills
 * the binding's image paths and hooks the main window's floor buttons. It then loads the building,
 * asks the owner for the goal through OnGetGoalInfo, finds the path, sends it and shows the floor
 * of the start. The floor buttons change the shared floor field and call ShowFloor, which rebuilds
 * the whole grid from building, path and goal. mainWindowPtr and OnGetGoalInfo must be set before
 * the page loads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;

namespace wpf_basic_menu
{
    public partial class PageMapa : Page
    {
        /// <summary>
        /// Page_Loaded writes this window's floor-button delegates and ShowFloor writes its floor
        /// label, so it must be set before the page loads.
        /// </summary>
        public MainWindow mainWindowPtr { get; set; } = null;

        // Function pointers and delegates
        public delegate (int, int, int, EnumSide, EnumPersonLimitation) Del_get_target_info();
        /// <summary>
        /// Returns the goal as floor, row, column, side and limitation; Page_Loaded calls it once,
        /// after the building has loaded.
        /// </summary>
        public Del_get_target_info OnGetGoalInfo = null;

        /// <summary>
        /// Icon of each block type and its rotation, as the editor draws them.
        /// </summary>
        private static readonly Dictionary<EnumBlockType, (string, int)> BLOCK_IMAGES = new Dictionary<EnumBlockType, (string, int)>()
        {
            { EnumBlockType.Stairs_horizontal, (GlobConst.IMAGE_STAIRS_PATH, 0) },
            { EnumBlockType.Stairs_vertical, (GlobConst.IMAGE_STAIRS_PATH, 90) },
            { EnumBlockType.Lift, (GlobConst.IMAGE_LIFT_PATH, 0) },
            { EnumBlockType.Kiosk, (GlobConst.IMAGE_KIOSK_PATH, 0) },
            { EnumBlockType.Escalator_horizontal, (GlobConst.IMAGE_ESCALATOR_PATH, 0) },
            { EnumBlockType.Escalator_vertical, (GlobConst.IMAGE_ESCALATOR_PATH, 90) },
            { EnumBlockType.Person, (GlobConst.IMAGE_PERSON_PATH, 0) },
        };

        // Binding
        private MapaBinding binding = new MapaBinding();

        /// <summary>
        /// A placeholder with zero floors until the building is loaded, so the floor buttons do nothing.
        /// </summary>
        private Building building = new Building(0, 0, 0);
        /// <summary>
        /// Route cells as (floor, row, column), from the start to the goal; empty when FindPath
        /// finds no way.
        /// </summary>
        private List<(int, int, int)> path = new List<(int, int, int)>();
        /// <summary>
        /// Item1 to Item3 locate the goal cell; Item4 is the side its arrow is turned to.
        /// </summary>
        private (int, int, int, EnumSide, EnumPersonLimitation) goal;
        /// <summary>
        /// Kept within 0 to floors - 1 by IncreaseFloor and DecreaseFloor.
        /// </summary>
        private int floor = 0;

        public PageMapa()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against this object; its image paths and image_height
            // are filled later.
            this.DataContext = binding;
        }

        // Najít cestu k cíli, odeslat ji do zařízení a zobrazit patro startu
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            binding.image_kiosk_path = System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_KIOSK_PATH);
            binding.image_stairs_path = System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_STAIRS_PATH);
            binding.image_escalator_path = System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_ESCALATOR_PATH);
            binding.image_lift_path = System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_LIFT_PATH);
            binding.image_door_path = System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_DOOR_PATH);
            binding.gifNFC = System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_NFC_GIF);

            // The buttons are hooked before the building loads. If loading fails, the
            // placeholder's zero floors make both handlers do nothing.
            mainWindowPtr.OnIncreaseButtonClick = new MainWindow.Del_IncreaseFloorButton_Click(IncreaseFloor);
            mainWindowPtr.OnDecreaseButtonClick = new MainWindow.Del_DecreaseFloorButton_Click(DecreaseFloor);

            try
            {
                // On failure the placeholder stays and no floor is drawn.
                building = utils.LoadBuilding(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.LOAD_BUILDING_PATH));
            }
            catch (Exception exc)
            {
                MessageBox.Show("Error: Cannot load building. (" + exc.Message + ")");
                return;
            }

            goal = OnGetGoalInfo();
            // FindPath takes the goal's limitation into account, so the route can differ per
            // person.
            path = building.FindPath(goal);

            // With no path the start floor is still drawn, just without a route.
            if (path.Count == 0)
            {
                MessageBox.Show("Error: There is no path to the goal for this limitation.");
            }
            else if (!utils.SendPath(path))
            {
                // Reached only for a non-empty path; SendPath returns false when the port cannot
                // be opened.
                MessageBox.Show("Warning: Device on " + GlobConst.COM_NUMBER + " is not connected, the path was not sent.");
            }

            // The map opens on the floor of the building's start cell.
            floor = building.start.Item1;
            ShowFloor();
        }

        private void IncreaseFloor()
        {
            // With 3 floors and floor 2, 3 < 3 fails and the view stays on the top floor.
            if (floor + 1 < building.floors)
            {
                floor++;
                ShowFloor();
            }
        }

        private void DecreaseFloor()
        {
            if (floor > 0)
            {
                floor--;
                ShowFloor();
            }
        }

        /// <summary>
        /// Rotation of an image toward a side: 0 for the top, 90 for the right, 180 for the bottom and
        /// 270 for the left, as the editor turns door images.
        /// </summary>
        private static int SideDegree(int side)
        {
            // Side indices follow Thickness order (left, top, right, bottom): side 0 gives (0 + 3)
            // % 4 * 90 = 270, and side 1 gives 0.
            return (side + 3) % 4 * 90;
        }

        /// <summary>
        /// Draws the current floor: its scheme, its blocks, the path on it and the goal arrow.
        /// </summary>
        private void ShowFloor()
        {
            mainWindowPtr.textBlockFloor.Text = "Patro: " + floor.ToString();
            // Each floor index selects its own background from IMAGE_BUILDING_EDITOR_BACKGROUND.
            imageFloorScheme.Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, GlobConst.IMAGE_BUILDING_EDITOR_BACKGROUND[floor])));

            // Everything is cleared and rebuilt so that no element of the previous floor stays in
            // the grid.
            gridBuilding.Children.Clear();
            gridBuilding.RowDefinitions.Clear();
            gridBuilding.ColumnDefinitions.Clear();
            for (int row = 0; row < building.y_size; row++)
            {
                gridBuilding.RowDefinitions.Add(new RowDefinition());
            }
            for (int col = 0; col < building.x_size; col++)
            {
                gridBuilding.ColumnDefinitions.Add(new ColumnDefinition());
            }
            // Forces a layout pass so that ActualHeight, read next, already reflects the new rows.
            gridBuilding.UpdateLayout();

            // One cell's height, for the legend icons and the wall thickness.
            binding.image_height = gridBuilding.ActualHeight / building.y_size;
            // The wall width scales with the cell: a 60-unit cell and a divisor of 12 give walls 5
            // thick, truncated to an integer.
            int thickness = (int)(binding.image_height / GlobConst.BORDER_THICKNESS);

            for (int row = 0; row < building.y_size; row++)
            {
                for (int col = 0; col < building.x_size; col++)
                {
                    Block block = building.building[floor, row, col];
                    // A null entry is an empty cell and gets nothing drawn.
                    if (block == null)
                    {
                        continue;
                    }

                    // borders[0..3] map to the Thickness sides left, top, right and bottom. Only
                    // Wall sides get a width; doors are drawn as icons instead.
                    AddToCell(new Border()
                    {
                        Background = GlobConst.COLOR_BLOCK_BACKGROUND,
                        BorderBrush = GlobConst.COLOR_BLOCK_BORDER_BRUSH,
                        BorderThickness = new Thickness(block.borders[0] == EnumBorderType.Wall ? thickness : 0, block.borders[1] == EnumBorderType.Wall ? thickness : 0, block.borders[2] == EnumBorderType.Wall ? thickness : 0, block.borders[3] == EnumBorderType.Wall ? thickness : 0)
                    }, row, col);

                    for (int side = 0; side < 4; side++)
                    {
                        // Each door side gets its own door icon, turned toward that side.
                        if (block.borders[side] == EnumBorderType.Door)
                        {
                            AddImage(GlobConst.IMAGE_DOOR_PATH, SideDegree(side), row, col);
                        }
                    }
                    // Block types missing from BLOCK_IMAGES get no icon.
                    if (BLOCK_IMAGES.TryGetValue(block.blockType, out var image))
                    {
                        AddImage(image.Item1, image.Item2, row, col);
                    }
                }
            }

            // Cesta v tomto patře
            foreach (var cell in path.Where(c => c.Item1 == floor))
            {
                // Path rectangles are added after the blocks, so they render above the block icons
                // in the same cell.
                AddToCell(new Rectangle() { Fill = GlobConst.COLOR_PATH, Margin = new Thickness(GlobConst.PATH_MARGIN) }, cell.Item2, cell.Item3);
            }

            // Šipka v cíli otočená na stranu cíle
            if (goal.Item1 == floor)
            {
                // The arrow is added last so it is drawn on top. It uses the same side-to-angle
                // mapping as the doors.
                AddImage(GlobConst.IMAGE_GOAL_ARROW, SideDegree((int)goal.Item4), goal.Item2, goal.Item3);
            }
        }

        /// <summary>
        /// The image path is relative to BASE_PATH. Rotating about the centre (0.5, 0.5) keeps the
        /// image inside its cell.
        /// </summary>
        private void AddImage(string image_path, int degree, int row, int col)
        {
            AddToCell(new Image()
            {
                Source = new BitmapImage(new Uri(System.IO.Path.Combine(GlobConst.BASE_PATH, image_path))),
                RenderTransformOrigin = new Point(0.5, 0.5),
                RenderTransform = new RotateTransform(degree),
            }, row, col);
        }

        private void AddToCell(UIElement element, int row, int col)
        {
            // Row and column are attached properties read by the grid, so they are set before the
            // element is added.
            Grid.SetRow(element, row);
            Grid.SetColumn(element, col);
            gridBuilding.Children.Add(element);
        }
    }
}
