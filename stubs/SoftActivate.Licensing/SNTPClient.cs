// Stand-in for SoftActivate.Licensing's SNTPClient: asks the named time server over UDP (SNTP, RFC 4330) for real.
using System;
using System.Net.Sockets;

namespace SoftActivate.Licensing
{
    public class SNTPClient
    {
        private static readonly DateTime Epoch = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private readonly string timeServer;

        public SNTPClient(string host)
        {
            timeServer = host;
        }

        /// <summary>The server's transmit time, in local time.</summary>
        public DateTime TransmitTimestamp { get; private set; }

        /// <summary>Throws when the server does not answer; this stand-in never sets the system clock.</summary>
        public void Connect(bool updateSystemTime)
        {
            var request = new byte[48];
            request[0] = 0x1B; // leap indicator 0, version 3, mode 3 (client)
            using (var udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = 5000;
                udp.Connect(timeServer, 123);
                udp.Send(request, request.Length);
                System.Net.IPEndPoint remote = null;
                byte[] answer = udp.Receive(ref remote);
                if (answer.Length < 48 || (answer[0] & 0x7) != 4)
                    throw new InvalidOperationException("No SNTP server answer from " + timeServer);

                ulong seconds = (ulong)answer[40] << 24 | (ulong)answer[41] << 16 | (ulong)answer[42] << 8 | answer[43];
                ulong fraction = (ulong)answer[44] << 24 | (ulong)answer[45] << 16 | (ulong)answer[46] << 8 | answer[47];
                TransmitTimestamp = Epoch.AddSeconds(seconds + fraction / 4294967296.0).ToLocalTime();
            }
        }
    }
}
