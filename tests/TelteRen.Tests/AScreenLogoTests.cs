using System;
using TelteRen.Applications;
using Xunit;

namespace TelteRen.Tests
{
    [Collection( "window" )]
    public class AScreenLogoTests
    {
        private readonly AWindow mWindow;

        public AScreenLogoTests( AWindow window )
        {
            mWindow = window;
        }

        /// <summary>
        /// Two updates bring the logo to show; then it loads sprites 1..114, one an update, and
        /// leaves once both the loading and its 500 ms are done: short frames wait for the time,
        /// long frames for the loading.
        /// </summary>
        [Theory]
        [InlineData( 1, 503 )]
        [InlineData( 50, 117 )]
        public void leavesOnceLoadedAndShown( int frameMs, int exitUpdate )
        {
            var logo = new AScreenLogo();
            int updates = 0, exitAt = 0;
            logo.signal_exitScreen += delegate() { exitAt = updates; };
            mWindow.manager.addScreen( logo );

            while( exitAt == 0 && updates < 1000 )
            {
                updates++;
                mWindow.manager.update( TimeSpan.FromMilliseconds( frameMs ) );
            }

            Assert.Equal( exitUpdate, exitAt );
            mWindow.run( 40, TimeSpan.FromMilliseconds( frameMs ) );
            Assert.False( logo.isVisible() );
        }
    }
}
