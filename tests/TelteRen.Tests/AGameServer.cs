using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Obbelia.SystemProgram.Devices;

namespace TelteRen.Tests
{
    /// <summary>
    /// The game server's stand-in (stubs/GameServer) run on a free port of this machine for the
    /// tests; TELTEREN_SERVER_URL points the program at it.
    /// </summary>
    public class AGameServer : IDisposable
    {
        private readonly Process mProcess;
        private readonly string mUrlBefore = Environment.GetEnvironmentVariable( "TELTEREN_SERVER_URL" );
        public readonly string url;

        public AGameServer()
        {
            url = "http://127.0.0.1:" + freePort() + "/";
            mProcess = start( url );
            Environment.SetEnvironmentVariable( "TELTEREN_SERVER_URL", url );
        }

        public static int freePort()
        {
            var listener = new TcpListener( IPAddress.Loopback, 0 );
            listener.Start();
            int port = ( (IPEndPoint)listener.LocalEndpoint ).Port;
            listener.Stop();
            return port;
        }

        private static Process start( string url )
        {
            var info = new ProcessStartInfo( "dotnet", Path.Combine( AppContext.BaseDirectory, "GameServer.dll" ) + " " + new Uri( url ).Port );
            info.RedirectStandardOutput = true;
            var process = Process.Start( info );
            string line = process.StandardOutput.ReadLine();
            if( line == null || !line.Contains( "listening" ) ) throw new Exception( "the game server stand-in did not start" );
            return process;
        }

        /// <summary>
        /// Runs the devices' frame updates (the network fires its signals there) until done is
        /// true or 10 s have passed.
        /// </summary>
        public static void waitFor( ADevices devices, Func<bool> done )
        {
            var watch = Stopwatch.StartNew();
            while( !done() && watch.Elapsed.TotalSeconds < 10 )
            {
                devices.update( TimeSpan.FromMilliseconds( 16 ) );
                Thread.Sleep( 5 );
            }
        }

        public void Dispose()
        {
            if( !mProcess.HasExited ) mProcess.Kill();
            mProcess.Dispose();
            // a class's own stand-in leaves the address of the one before it in force
            Environment.SetEnvironmentVariable( "TELTEREN_SERVER_URL", mUrlBefore );
        }
    }
}
