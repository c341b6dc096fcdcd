/*
 * Checks that route compression packs each straight run into a byte and that DecompressPath, given
 * the first cell, rebuilds the same cells.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace wpf_basic_menu.Tests
{
    public class RouteCompressionTests
    {
        [Fact]
        public void RouteThatTurnsAndChangesFloorComesBackWhole()
        {
            // Five runs: column down 1, floor up 2, row down 2, column up 1, floor down 1, which
            // gives five bytes.
            var route = new List<(int, int, int)> { (0, 8, 2), (0, 8, 1), (1, 8, 1), (2, 8, 1), (2, 7, 1), (2, 6, 1), (2, 6, 2), (1, 6, 2) };

            var compressed = utils.CompressPath(route);

            Assert.Equal(5, compressed.Count);
            Assert.Equal(route, utils.DecompressPath(compressed, route[0]));
        }

        [Fact]
        public void StraightStretchLongerThan31CellsTakesTwoBytes()
        {
            var route = Enumerable.Range(0, 41).Select(x => (0, 3, x)).ToList();

            var compressed = utils.CompressPath(route);

            // Each byte is the direction in the top three bits and a step count up to 31 in the
            // low five. The 40 steps split as 31 + 9.
            Assert.Equal(new List<byte> { ((int)EnumSide.Right << 5) | 31, ((int)EnumSide.Right << 5) | 9 }, compressed);
            Assert.Equal(route, utils.DecompressPath(compressed, route[0]));
        }

        [Fact]
        public void RouteWithoutAStepCompressesToNothing()
        {
            // A single cell or an empty route has no step, so it yields no bytes.
            Assert.Empty(utils.CompressPath(new List<(int, int, int)> { (0, 8, 2) }));
            Assert.Empty(utils.CompressPath(new List<(int, int, int)>()));
        }
    }
}
