/*
 * Enumerations for walking directions, grid block kinds, cell border kinds and person limitations;
 * the first three carry StringEnumConverter, so Json.NET reads and writes their member names
 * instead of numbers.
 */
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;

namespace wpf_basic_menu
{
    /// <summary>
    /// Walking direction.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum EnumSide
    {
        Left = 0,
        Up = 1,
        Right = 2,
        Down = 3,
        /// <summary>
        /// Top and Bottom change the first coordinate (floor), while Left, Right, Up and Down move
        /// within one floor.
        /// </summary>
        Top = 4,
        Bottom = 5,
        Reserved = 6,
        None = 7
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum EnumBlockType
    {
        Empty,
        Wall,
        Stairs_horizontal,
        Stairs_vertical,
        Lift,
        Kiosk,
        Escalator_horizontal,
        Escalator_vertical,
        Person,
        Unknown
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum EnumBorderType
    {
        None,
        Wall,
        Door
    }

    public enum EnumPersonLimitation
    {
        None,
        Normal,
        Light,
        Heavy
    }
}
