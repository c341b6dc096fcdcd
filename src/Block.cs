/*
 * Holds one grid cell: its block type, seven border entries and its position, with helpers that
 * shift the four side borders by one position.
 */
using System.Collections.Generic;

namespace wpf_basic_menu
{
    public class Block
    {
        public EnumBlockType blockType;
        public EnumBorderType[] borders = new EnumBorderType[7];
        public int f, y, x;

        private List<(int, int, int)> shit = new List<(int f, int y, int x)>();


        public Block(EnumBlockType blockType, EnumBorderType[] borders)
        {
            this.blockType = blockType;
            this.borders = borders;
        }

        /// <summary>
        /// Builds a new array in which old [1], [2], [3], [0] fill slots 0 to 3, while slots 4 to 6
        /// are copied unchanged; borders needs at least seven entries.
        /// </summary>
        public void RotateBordersRight()
        {
            EnumBorderType[] arr = new EnumBorderType[] { borders[1], borders[2], borders[3], borders[0], borders[4], borders[5], borders[6] };
            this.borders = arr;
        }

        /// <summary>
        /// This is the inverse shift: old [3], [0], [1], [2] fill slots 0 to 3.
        /// </summary>
        public void RotateBordersLeft()
        {
            EnumBorderType[] arr = new EnumBorderType[] { borders[3], borders[0], borders[1], borders[2], borders[4], borders[5], borders[6] };
            this.borders = arr;
        }

    }
}
