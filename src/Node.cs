/*
 * Holds one coordinate triple, cost values and a list of coordinates. The constructor sets only
 * coords and cost, so total_cost and heur start at 0 and path starts as null.
 */
using Newtonsoft.Json;

namespace wpf_basic_menu
{
    using System.Security.AccessControl;
    using System.Windows;
    using System.Windows.Controls;
    using System.IO.Ports;
    using System.Windows.Threading;
    using Newtonsoft.Json;
    using System.Collections.Generic;

    public class Node
    {
        public (int, int, int) coords;
        public double cost;
        public double total_cost;
        public double heur;
        public List<(int, int, int)> path;

        public Node((int, int, int) coords, double cost)
        {
            this.coords = coords;
            this.cost = cost;
        }

    }
}
