using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using Newtonsoft.Json;
using Utils.SerialPort;

namespace wpf_basic_menu
{
    class utils
    {
        /// <summary>
        /// Load building saved by the editor.
        /// </summary>
        /// <param name="path">Path of the json file.</param>
        /// <returns>Building with its start and blocks.</returns>
        public static Building LoadBuilding(string path)
        {
            JsonBuilding jsonBuilding;

            using (StreamReader file = System.IO.File.OpenText(path))
            {

                JsonSerializer serializer = new JsonSerializer();
                jsonBuilding = (JsonBuilding)serializer.Deserialize(file, typeof(JsonBuilding));
            }



            Building building = new Building(jsonBuilding.f, jsonBuilding.y, jsonBuilding.x);
            building.start = jsonBuilding.start;

            // Blocks are taken from the end of the list and placed at their stored f, y and x.
            // The list is emptied as this goes, so jsonBuilding.blocks cannot be reused
            // afterwards.
            while (jsonBuilding.blocks.Count() > 0)
            {
                Block oldBlock = jsonBuilding.blocks.ElementAt(jsonBuilding.blocks.Count() - 1);
                Block newBlock = new Block(oldBlock.blockType, oldBlock.borders);

                // Coordinates outside the new building's size throw an exception and stop the
                // load.
                building.building[oldBlock.f, oldBlock.y, oldBlock.x] = newBlock;
                jsonBuilding.blocks.RemoveAt(jsonBuilding.blocks.Count() - 1);
            }

            return building;
        }

        /// <summary>
        /// Send path to the device on serial port COM_NUMBER: building id bytes and compressed path.
        /// </summary>
        /// <param name="path"></param>
        /// <returns>False when the port can't be opened or written.</returns>
        public static bool SendPath(List<(int, int, int)> path)
        {
            if (!MySerialPort.Open(GlobConst.COM_NUMBER))
                return false;

            List<byte> paket = new() { GlobConst.BUILDING_ID_ST_BYTE, GlobConst.BUILDING_ID_SC_BYTE };
            paket.AddRange(CompressPath(path));
            bool sent = MySerialPort.WriteBytesAsAsciiHexPaket(paket.ToArray(), 0, paket.Count);

            MySerialPort.Close();
            return sent;
        }

        /// <summary>
        /// Compress path from Turtle-format.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static List<byte> CompressPath(List<(int, int, int)> path)
        {
            List<(int, int, int)> list = path.ToList();
            List<byte> newPath = new();

            // A path of one cell (the goal is the start) or none has no step to compress.
            if (list.Count < 2)
                return newPath;

            var previousCoord = list[0];
            var currentCoord = list[1];
            // The first cell is dropped because decompression takes the start cell separately.
            list.RemoveAt(0);

            while (list.Count > 0)
            {
                var side = FindDirection(previousCoord, currentCoord);
                var sameSideCount = 0;

                // Each step that keeps the same side consumes one cell, so sameSideCount equals
                // the number of cells in the stretch.
                while (side == FindDirection(previousCoord, currentCoord))
                {
                    sameSideCount++;
                    list.RemoveAt(0);
                    if (list.Count == 0)
                        break;
                    previousCoord = currentCoord;
                    currentCoord = list[0];
                    // The length has only five bits, so a longer stretch continues in the next
                    // byte with the same side.
                    if (sameSideCount == 0b11111)
                        break;
                }

                // Side takes the top three bits and length the lower five, so a side must stay
                // within 0..7.
                byte joinedByte = (byte)(((int)side << 5) | sameSideCount);

                //NormalizedPath :: 0b{SIDE, SIDE, SIDE, LENGHT, LENGHT, LENGHT, LENGHT, LENGHT} SIDE from 0 to 5, LENGHT from 0 to 31
                newPath.Add(joinedByte);
            }

            return newPath;
        }
        /// <summary>
        /// Decompress path from compress format to dirural format with startingCoords.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="start"></param>
        /// <returns>List of dirural coords for path.</returns>
        public static List<(int, int, int)> DecompressPath(List<byte> path, (int, int, int) start)
        {
            List<byte> list = path.ToList();
            List<(int, int, int)> newPath = new() { start };

            // Each byte appends its length in cells after the last cell, so a length of 0 adds
            // nothing.
            while (list.Count > 0)
            {
                int lenght = list[0] & 0b11111;
                var side = (EnumSide)(list[0] >> 5);

                GenerateDirectionPath(start, side, newPath, lenght);
                // The next stretch starts from the last cell just added.
                start = newPath[^1];

                list.RemoveAt(0);
            }

            return newPath;
        }

        /// <summary>
        /// Find direction between previousCoord and currentCoord in Turtle format.
        /// </summary>
        /// <param name="previousCoord"></param>
        /// <param name="currentCoord"></param>
        /// <returns>Side of the move.</returns>
        private static EnumSide FindDirection((int, int, int) previousCoord, (int, int, int) currentCoord)
        {
            if (previousCoord.Item1 == currentCoord.Item1 && previousCoord.Item2 == currentCoord.Item2 &&
                previousCoord.Item3 - 1 == currentCoord.Item3)
                return EnumSide.Left;

            if (previousCoord.Item1 == currentCoord.Item1 && previousCoord.Item2 == currentCoord.Item2 &&
               previousCoord.Item3 + 1 == currentCoord.Item3)
                return EnumSide.Right;

            if (previousCoord.Item1 == currentCoord.Item1 && previousCoord.Item2 - 1 == currentCoord.Item2 &&
               previousCoord.Item3 == currentCoord.Item3)
                return EnumSide.Up;

            if (previousCoord.Item1 == currentCoord.Item1 && previousCoord.Item2 + 1 == currentCoord.Item2 &&
               previousCoord.Item3 == currentCoord.Item3)
                return EnumSide.Down;

            if (previousCoord.Item1 - 1 == currentCoord.Item1 && previousCoord.Item2 == currentCoord.Item2 &&
               previousCoord.Item3 == currentCoord.Item3)
                return EnumSide.Bottom;

            if (previousCoord.Item1 + 1 == currentCoord.Item1 && previousCoord.Item2 == currentCoord.Item2 &&
              previousCoord.Item3 == currentCoord.Item3)
                return EnumSide.Top;

            // A jump to a non-neighbouring cell or a repeated cell ends up here and yields None.
            MessageBox.Show("Wrong path.");
            return EnumSide.None;
        }
        /// <summary>
        /// Generate direction path for select side.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="side"></param>
        /// <param name="path"></param>
        /// <param name="length"></param>
        /// <exception cref="Exception"></exception>
        private static void GenerateDirectionPath((int, int, int) start, EnumSide side, List<(int, int, int)> path, int length)
        {
            if (side == EnumSide.Left)
                for (int i = 1; i < length + 1; i++)
                    path.Add((start.Item1, start.Item2, start.Item3 - i));
            else if (side == EnumSide.Right)
                for (int i = 1; i < length + 1; i++)
                    path.Add((start.Item1, start.Item2, start.Item3 + i));
            else if (side == EnumSide.Up)
                for (int i = 1; i < length + 1; i++)
                    path.Add((start.Item1, start.Item2 - i, start.Item3));
            else if (side == EnumSide.Down)
                for (int i = 1; i < length + 1; i++)
                    path.Add((start.Item1, start.Item2 + i, start.Item3));
            else if (side == EnumSide.Bottom)
                for (int i = 1; i < length + 1; i++)
                    path.Add((start.Item1 - i, start.Item2, start.Item3));
            else if (side == EnumSide.Top)
                for (int i = 1; i < length + 1; i++)
                    path.Add((start.Item1 + i, start.Item2, start.Item3));
            else
                throw new Exception();
        }
    }
}
