/*
 * Finds routes through the demo building to office cell (2,1,1) and checks which block types each
 * limitation's route passes through. It also checks that closing one door with a wall leaves no
 * route.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

namespace wpf_basic_menu.Tests
{
    /// <summary>
    /// Routes through the building that the map page loads, src/config/temp/demo9-5.json.
    /// </summary>
    public class RouteTests
    {
        /// <summary>
        /// Climbs four levels from the test output directory to reach src/config.
        /// </summary>
        private static readonly string Config = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "..", "..", "..", "..", "src", "config"));

        // "Kancelář 201" of targets/main.csv: on floor 2, in the room behind its door.
        private const string OfficeCell = "(2,1,1)(S)";
        private static readonly (int, int, int) Office = (2, 1, 1);

        private static Building LoadDemo()
        {
            return utils.LoadBuilding(Path.Combine(Config, "temp", "demo9-5.json"));
        }

        private static List<EnumBlockType> RouteToOffice(Building building, EnumPersonLimitation person)
        {
            var route = building.FindPath((Office.Item1, Office.Item2, Office.Item3, EnumSide.Up, person));

            // A route must begin at the building's start cell and end at the office.
            Assert.Equal((building.start.Item1, building.start.Item2, building.start.Item3), route.First());
            Assert.Equal(Office, route.Last());
            // Maps each route cell to its block type, so the tests can check how floors are
            // changed.
            return route.Select(c => building.building[c.Item1, c.Item2, c.Item3].blockType).ToList();
        }

        [Fact]
        public void EachLimitationReachesTheGoalOnFloorTwoByItsOwnWay()
        {
            // Confirms the office is still listed as a target in main.csv.
            Assert.Contains(OfficeCell, File.ReadAllText(Path.Combine(Config, "targets", "main.csv")));
            var building = LoadDemo();

            var normal = RouteToOffice(building, EnumPersonLimitation.Normal);
            // Normal uses stairs, Light avoids stairs but takes the escalator, and Heavy avoids
            // both and takes the lift.
            Assert.Contains(EnumBlockType.Stairs_vertical, normal);

            var light = RouteToOffice(building, EnumPersonLimitation.Light);
            Assert.DoesNotContain(EnumBlockType.Stairs_vertical, light);
            Assert.Contains(EnumBlockType.Escalator_vertical, light);

            var heavy = RouteToOffice(building, EnumPersonLimitation.Heavy);
            Assert.DoesNotContain(EnumBlockType.Stairs_vertical, heavy);
            Assert.DoesNotContain(EnumBlockType.Escalator_vertical, heavy);
            Assert.Contains(EnumBlockType.Lift, heavy);
        }

        [Fact]
        public void DoorLetsTheRouteInAndAWallInItsPlaceClosesTheWay()
        {
            var building = LoadDemo();
            var goal = (Office.Item1, Office.Item2, Office.Item3, EnumSide.Up, EnumPersonLimitation.Normal);
            // Border 3 of cell (2,2,1) is the door the route enters through.
            Assert.Equal(EnumBorderType.Door, building.building[2, 2, 1].borders[3]);

            Assert.Contains((2, 2, 1), building.FindPath(goal));

            building.building[2, 2, 1].borders[3] = EnumBorderType.Wall;
            // With that door walled up FindPath returns an empty list, so the demo has no other
            // way in.
            Assert.Empty(building.FindPath(goal));
        }
    }
}
