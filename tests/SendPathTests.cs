/*
 * Sends a route over a pseudo-terminal opened through libc and reads the master side as the device
 * would. It checks that the packet is hex framed by brackets, with the two building id bytes first
 * and the compressed route after them. A port that does not exist must make SendPath return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Xunit;

namespace wpf_basic_menu.Tests
{
    /// <summary>
    /// A pseudo-terminal stands for the device: the route goes to its slave side, the test reads
    /// the master side.
    /// </summary>
    public class SendPathTests
    {
        /// <summary>
        /// Open flags for posix_openpt: read-write, no controlling terminal and non-blocking reads.
        /// </summary>
        private const int O_RDWR = 2, O_NOCTTY = 0x100, O_NONBLOCK = 0x800;

        [DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
        [DllImport("libc")] private static extern int grantpt(int fd);
        [DllImport("libc")] private static extern int unlockpt(int fd);
        [DllImport("libc")] private static extern IntPtr ptsname(int fd);
        [DllImport("libc")] private static extern nint read(int fd, byte[] buffer, nint count);
        [DllImport("libc")] private static extern int close(int fd);

        [Fact]
        public void RouteReachesTheDeviceAsHexPacketAfterTheBuildingIds()
        {
            int master = posix_openpt(O_RDWR | O_NOCTTY | O_NONBLOCK);
            Assert.True(master >= 0 && grantpt(master) == 0 && unlockpt(master) == 0);
            // ptsname gives the slave device path, which SendPath then opens as its port.
            GlobConst.COM_NUMBER = Marshal.PtrToStringAnsi(ptsname(master));
            var route = new List<(int, int, int)> { (0, 8, 2), (0, 8, 1), (1, 8, 1), (1, 7, 1) };

            Assert.True(utils.SendPath(route));

            var received = new StringBuilder();
            var buffer = new byte[256];
            var deadline = DateTime.Now.AddSeconds(5);
            // Reads until the closing bracket arrives or five seconds pass.
            while (!received.ToString().Contains(']') && DateTime.Now < deadline)
            {
                // Non-blocking, so read returns 0 or -1 when nothing is waiting, and the loop
                // sleeps 10 ms before trying again.
                nint count = read(master, buffer, buffer.Length);
                if (count > 0)
                    received.Append(Encoding.ASCII.GetString(buffer, 0, (int)count));
                else
                    Thread.Sleep(10);
            }
            close(master);

            string paket = received.ToString();
            Assert.StartsWith("[", paket);
            Assert.EndsWith("]", paket);
            // Strips the brackets and decodes the hex pairs back into bytes.
            byte[] bytes = Convert.FromHexString(paket[1..^1]);
            Assert.Equal(new[] { GlobConst.BUILDING_ID_ST_BYTE, GlobConst.BUILDING_ID_SC_BYTE }, bytes.Take(2));
            // The bytes after the building ids must decode, from the first cell, back to the sent
            // route.
            Assert.Equal(route, utils.DecompressPath(bytes.Skip(2).ToList(), route[0]));
        }

        [Fact]
        public void MissingPortSendsNothing()
        {
            GlobConst.COM_NUMBER = "/dev/no-such-serial-port";

            // Opening the port fails, so SendPath reports false rather than throwing.
            Assert.False(utils.SendPath(new List<(int, int, int)> { (0, 0, 0), (0, 0, 1) }));
        }
    }
}
