/*
 * Bundles a flat block list with floor, row and column counts and a start tuple shaped like
 * Building.start.
 */
using System.Collections.Generic;

namespace wpf_basic_menu
{
    public class JsonBuilding
    {
        public List<Block> blocks;
        public (int, int, int, EnumSide) start;
        public int f = 0, y = 0, x = 0;
        public JsonBuilding(List<Block> blocks, int f, int y, int x, (int, int, int, EnumSide) start)
        {
            this.blocks = blocks;
            this.f = f;
            this.y = y;
            this.x = x;
            this.start = start;
        }

    }
}
