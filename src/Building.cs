/*
 * Finds a route through a three-dimensional grid of blocks with A* search. FindPath begins at the
 * stored start cell and repeatedly takes the frontier node with the lowest accumulated cost plus
 * straight-line distance (FindCheapest). It asks Expand for the reachable neighbours and lets
 * WriteInfo2Nodes give each one its inherited path, cost and heuristic. Expand checks reachability
 * against both facing borders and the neighbour's block type for the person's limitation. The
 * building array, its sizes and start must be filled before FindPath is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace wpf_basic_menu
{
    public class Building
    {
        /// <summary>
        /// Indexed [floor, y, x]; null cells are treated as impassable by Expand.
        /// </summary>
        public Block[,,] building;
        public int floors, y_size, x_size;
        /// <summary>
        /// FindPath uses only the first three items, as the start cell; the side item is not read
        /// in this class.
        /// </summary>
        public (int, int, int, EnumSide) start;


        public Building(int f, int y, int x)
        {
            this.floors = f;
            this.y_size = y;
            this.x_size = x;
            building = new Block[f, y, x];
        }

        /// <summary>
        /// Returns the cells from start to goal inclusive, or an empty list once the frontier runs
        /// dry; info.side is not read. The start cell must hold a block, since Expand reads its
        /// borders.
        /// </summary>
        public List<(int, int, int)> FindPath((int f, int y, int x, EnumSide side, EnumPersonLimitation person) info)
        {
            Node start_node = new Node((start.Item1, start.Item2, start.Item3), 0);

            start_node.path = new List<(int, int, int)>();
            start_node.total_cost = 0;
            // Euclidean distance over floor, y and x: for start (0,0,0) and goal (1,3,4) it is
            // sqrt(1+9+16) ≈ 5.10.
            start_node.heur = Math.Sqrt(Math.Pow(start_node.coords.Item1 - info.f, 2) + Math.Pow(start_node.coords.Item2 - info.y, 2) + Math.Pow(start_node.coords.Item3 - info.x, 2));
            List<Node> opened = new List<Node> { start_node };
            List<Node> closed = new List<Node>();
            List<Node> explored = new List<Node>();  // co je uz probrano
            Node current_node;

            while (opened.Count() != 0)
            {
                int index = FindCheapest(opened);
                current_node = opened[index];
                opened.RemoveAt(index);
                // The node is marked explored before expanding, so a neighbour cannot add it back
                // to the frontier.
                explored.Add(current_node);

                // pokud jsem uz nasel vysledek
                if (current_node.coords == (info.f, info.y, info.x))
                {
                    // Paths hold only ancestors, so the goal's own cell is appended here to
                    // complete the route.
                    current_node.path.Add(current_node.coords);
                    return current_node.path;
                }


                // Here closed holds just the current node's neighbours and is replaced on every
                // iteration.
                closed = Expand(current_node.coords, info.person);
                WriteInfo2Nodes(closed, current_node, (info.f, info.y, info.x));

                foreach (var node in closed)
                {
                    // A neighbour already waiting in opened keeps its first recorded path and
                    // cost.
                    if (!IsInList(node, explored) && !IsInList(node, opened))
                    {
                        opened.Add(node);
                    }
                }
            }

            return new List<(int, int, int)>();
        }


        private bool IsInList(Node node, List<Node> explored)
        {
            foreach (var n in explored)
            {
                if (node.coords == n.coords)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the ancestor's path with ToList so siblings do not share one list, then appends
        /// the ancestor: an ancestor with path [A] at cell B gives each child the path [A, B]. Cost
        /// adds the node's step cost, so with NODE_COST 1 the total_cost equals the number of
        /// moves.
        /// </summary>
        private void WriteInfo2Nodes(List<Node> nodes, Node ancestor, (int f, int y, int x) goal)
        {
            foreach (var node in nodes)
            {
                // jakou trasou jsem sem šel
                node.path = ancestor.path.ToList();
                node.path.Add(ancestor.coords);

                // nakumulované náklady
                node.total_cost = ancestor.total_cost + node.cost;

                // vzdalenost od cile
                node.heur = Math.Sqrt(Math.Pow(node.coords.Item1 - goal.f, 2) + Math.Pow(node.coords.Item2 - goal.y, 2) + Math.Pow(node.coords.Item3 - goal.x, 2));
            }
        }


        /// <summary>
        /// return the index of the cheapest node
        /// </summary>
        /// <param name="frontier"></param>
        /// <returns></returns>
        private int FindCheapest(List<Node> frontier)
        {
            // Starts from the first node. The strict comparison keeps the earliest node on ties,
            // so with equal scores the order in which Expand added neighbours decides.
            Node cheapest = frontier[0];
            int index = 0;
            foreach (var node in frontier)
            {
                if (cheapest.total_cost + cheapest.heur > node.total_cost + node.heur)
                {
                    cheapest = node;
                    index = frontier.IndexOf(node);
                }
            }
            return index;
        }

        /// <summary>
        /// Checks up to six neighbours in the order x-1, y-1, x+1, y+1, floor below, floor above. A
        /// move needs the neighbour inside the grid and non-null, with both the current block's
        /// border on that side and the neighbour's opposite border traversable, and a block type
        /// the person may enter. Border pairs are 0↔2 along x, 1↔3 along y, 5 (down) ↔ 4 of the
        /// lower block and 4 (up) ↔ 5 of the upper block. Example: from (1,2,3) to x+1 needs 4 &lt;
        /// x_size, and neither borders[2] here nor borders[0] at (1,2,4) may be Wall.
        /// </summary>
        private List<Node> Expand((int, int, int) coords, EnumPersonLimitation person)
        {
            List<Node> children = new List<Node>();

            // sousední blok x - 1
            if (coords.Item3 - 1 >= 0 && IsBorderTypeTraversable(building[coords.Item1, coords.Item2, coords.Item3].borders[0], person))
                if (building[coords.Item1, coords.Item2, coords.Item3 - 1] != null && IsBorderTypeTraversable(building[coords.Item1, coords.Item2, coords.Item3 - 1].borders[2], person) && IsBlockTypeTraversable(building[coords.Item1, coords.Item2, coords.Item3 - 1].blockType, person))
                {
                    children.Add(new Node((coords.Item1, coords.Item2, coords.Item3 - 1), GlobConst.NODE_COST));
                }
                    
            // sousední blok y - 1
            if (coords.Item2 - 1 >= 0 && IsBorderTypeTraversable(building[coords.Item1, coords.Item2, coords.Item3].borders[1], person))
                if (building[coords.Item1, coords.Item2 - 1, coords.Item3] != null && IsBorderTypeTraversable(building[coords.Item1, coords.Item2 - 1, coords.Item3].borders[3], person) && IsBlockTypeTraversable(building[coords.Item1, coords.Item2 - 1, coords.Item3].blockType, person))
                {
                    children.Add(new Node((coords.Item1, coords.Item2 - 1, coords.Item3), GlobConst.NODE_COST));
                }
                    
            // sousední blok x + 1
            if (coords.Item3 + 1 < x_size && IsBorderTypeTraversable(building[coords.Item1, coords.Item2, coords.Item3].borders[2], person))
                if (building[coords.Item1, coords.Item2, coords.Item3 + 1] != null && IsBorderTypeTraversable(building[coords.Item1, coords.Item2, coords.Item3 + 1].borders[0], person) && IsBlockTypeTraversable(building[coords.Item1, coords.Item2, coords.Item3 + 1].blockType, person))
                {
                    children.Add(new Node((coords.Item1, coords.Item2, coords.Item3 + 1), GlobConst.NODE_COST));
                }
                    

            // sousední blok y + 1
            if (coords.Item2 + 1 < y_size && IsBorderTypeTraversable(building[coords.Item1, coords.Item2, coords.Item3].borders[3], person))
                if (building[coords.Item1, coords.Item2 + 1, coords.Item3] != null && IsBorderTypeTraversable(building[coords.Item1, coords.Item2 + 1, coords.Item3].borders[1], person) && IsBlockTypeTraversable(building[coords.Item1, coords.Item2 + 1, coords.Item3].blockType, person))
                {
                    children.Add(new Node((coords.Item1, coords.Item2 + 1, coords.Item3), GlobConst.NODE_COST));
                }
                    

            // blok o patro níže
            if (coords.Item1 - 1 >= 0 && IsBorderTypeTraversable(building[coords.Item1, coords.Item2, coords.Item3].borders[5], person))
                if (building[coords.Item1 - 1, coords.Item2, coords.Item3] != null && IsBorderTypeTraversable(building[coords.Item1 - 1, coords.Item2, coords.Item3].borders[4], person) && IsBlockTypeTraversable(building[coords.Item1 - 1, coords.Item2, coords.Item3].blockType, person))
                {
                    children.Add(new Node((coords.Item1 - 1, coords.Item2, coords.Item3), GlobConst.NODE_COST));
                }
                    
            // blok o patro výše
            if (coords.Item1 + 1 < floors && IsBorderTypeTraversable(building[coords.Item1, coords.Item2, coords.Item3].borders[4], person))
                if (building[coords.Item1 + 1, coords.Item2, coords.Item3] != null && IsBorderTypeTraversable(building[coords.Item1 + 1, coords.Item2, coords.Item3].borders[5], person) && IsBlockTypeTraversable(building[coords.Item1 + 1, coords.Item2, coords.Item3].blockType, person))
                {
                    children.Add(new Node((coords.Item1 + 1, coords.Item2, coords.Item3), GlobConst.NODE_COST));
                }




            return children;
        }

        /// <summary>
        /// Only Wall borders stop movement; the person limitation is not consulted.
        /// </summary>
        private bool IsBorderTypeTraversable(EnumBorderType type, EnumPersonLimitation person)
        {
            if (type == EnumBorderType.Wall)
                return false;

            return true;
        }

        /// <summary>
        /// Wall blocks stop everyone. Light excludes both stairs types, and Heavy excludes stairs
        /// and escalators. Any other combination passes.
        /// </summary>
        private bool IsBlockTypeTraversable(EnumBlockType type, EnumPersonLimitation person)
        {
            if (type == EnumBlockType.Wall)
                return false;

            if (person == EnumPersonLimitation.Light)
            {
                if (type == EnumBlockType.Stairs_vertical)
                    return false;

                if (type == EnumBlockType.Stairs_horizontal)
                    return false;
            }

            if (person == EnumPersonLimitation.Heavy)
            {
                if (type == EnumBlockType.Stairs_horizontal)
                    return false;
                if (type == EnumBlockType.Stairs_vertical)
                    return false;
                if (type == EnumBlockType.Escalator_horizontal)
                    return false;
                if (type == EnumBlockType.Escalator_vertical)
                    return false;
            }


            return true;
        }


    }
}
