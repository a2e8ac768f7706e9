using System;
using System.IO;
using Obbelia.SystemProgram;
using Xunit;

namespace TelteRen.Tests
{
    /// <summary>
    /// The program with its window (under Xvfb where there is no screen), started once for the
    /// tests that need the graphics device; progress is kept in a folder of its own.
    /// </summary>
    public class AWindow : IDisposable
    {
        public readonly AProgram program;
        public readonly string dataFolder = Path.Combine( Path.GetTempPath(), "telteren-tests-" + Guid.NewGuid().ToString( "N" ) );

        public AWindow()
        {
            Environment.SetEnvironmentVariable( "XDG_DATA_HOME", dataFolder );
            program = new AProgram();
            program.RunOneFrame();
        }

        public AScreenManager manager
        {
            get { return program.screenManager; }
        }

        /// <summary>
        /// Runs the screens for count frames of step each.
        /// </summary>
        public void run( int count, TimeSpan step )
        {
            for( int i = 0; i < count; i++ )
                manager.update( step );
        }

        public void Dispose()
        {
            program.Dispose();
            if( Directory.Exists( dataFolder ) ) Directory.Delete( dataFolder, true );
        }
    }

    /// <summary>
    /// The application is made once for the collection, at the first AUser, and it reads the game
    /// server's address then: the server's stand-in runs for the whole collection so that its
    /// address is in force before that.
    /// </summary>
    [CollectionDefinition( "window", DisableParallelization = true )]
    public class AWindowCollection : ICollectionFixture<AGameServer>, ICollectionFixture<AWindow>
    {
    }
}
