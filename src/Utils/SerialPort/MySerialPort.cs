using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace Utils.SerialPort
{
  internal class MySerialPort
  {
    // buffer pro sestavení odchozího paketu
    private static StringBuilder sbPaketOut = new StringBuilder();

    /// <summary>
    /// Otevře sériový port
    /// </summary>
    /// <returns></returns>
    public static bool Open(string portName)
    {
      if (serPort != null && serPort.IsOpen)
        return true;

      if (string.IsNullOrWhiteSpace(portName))
        return false;

      // serPort is a static field initialised at declaration, so it is not null here.
      serPort.PortName = portName;

      try
      {
        // Any open failure (busy or missing port, no access) is reported only as false.
        serPort.Open();
      }
      catch (Exception)
      {
        return false;
      }

      // odesílat paket pro signalizaci otevření portu?
      if (serPort.IsOpen && SendOpenClosePaket)
      {
        // Short pause after opening before the open packet is sent.
        Thread.Sleep(200);
        // Sent as ASCII hex inside PaketStart/PaketEnd; with the defaults this is "[C9]".
        WriteBytesAsAsciiHexPaket(PaketOpenData, 0, PaketOpenData.Length);
      }

      // vrací stav otevření portu
      return serPort.IsOpen;
    }

    /// <summary>
    /// Uzavře sériový port
    /// </summary>
    /// <returns></returns>
    public static bool Close()
    {

      // odesílat paket pro signalizaci uzavření portu?
      if (serPort.IsOpen && SendOpenClosePaket)
      {
        // Close packet is sent before the port is closed, since it can no longer be written
        // afterwards.
        Thread.Sleep(200);
        WriteBytesAsAsciiHexPaket(PaketCloseData, 0, PaketCloseData.Length);
      }

      if (serPort != null && serPort.IsOpen)
        serPort.Close();

      return serPort == null || !serPort.IsOpen;
    }

    /// <summary>
    /// Posle data serového portu /serialni linky
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static bool WriteString(string str)
    {
      if (serPort == null || !serPort.IsOpen)
        return false;

      serPort.Write(str);
      return true;
    }

    // startovní paket
    public static string PaketStart { get; set; } = "[";

    // konec paketu
    public static string PaketEnd { get; set; } = "]";

    public static bool SendOpenClosePaket { get; set; } = false;
    public static byte[] PaketOpenData { get; set; } = new byte[] { 201 };
    public static byte[] PaketCloseData { get; set; } = new byte[] { 202 };

    /// <summary>
    /// Posle data serového portu /serialni linky
    /// </summary>
    /// <param name="buffer"></param>
    /// <param name="from"></param>
    /// <param name="count"></param>
    /// <returns></returns>
    public static bool WriteBytes(byte[] buffer, int from, int count)
    {
      if (serPort == null || !serPort.IsOpen)
        return false;

      serPort.Write(buffer, from, count);
      return true;
    }

    // odešle bajty jako paket v ASCII hex tvaru
    public static bool WriteBytesAsAsciiHexPaket(byte[] bytes, int from, int count)
    {
      // The builder is static and shared, so concurrent calls from several threads would mix their
      // packets.
      sbPaketOut.Clear();
      sbPaketOut.Append(PaketStart);  // start
      // Each byte becomes two uppercase hex digits; e.g. { 201, 202 } gives "C9CA".
      sbPaketOut.Append(Convert.ToHexString(bytes, from, count));  // Bytes
      sbPaketOut.Append(PaketEnd);   // stop
      return WriteString(sbPaketOut.ToString());
    }

    /// <summary>
    /// Line settings are fixed here: 115200 baud, 8 data bits, two stop bits; only PortName is set
    /// in Open.
    /// </summary>
    public static System.IO.Ports.SerialPort serPort = new System.IO.Ports.SerialPort() { BaudRate = 115200, DataBits = 8, StopBits = StopBits.Two };


  }
}
