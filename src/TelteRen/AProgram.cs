using System;
using Microsoft.Xna.Framework;
using Obbelia.SystemProgram;
using Obbelia.SystemProgram.Devices;
using TelteRen.Applications;

namespace TelteRen
{
    /// <summary>
    /// The program's start: a phone-sized window with the screen manager, the logo first.
    /// </summary>
    public class AProgram : Game
    {
        private readonly GraphicsDeviceManager mGraphics;
        private AScreenManager mManager;
        private AApplication mApplication;

        public AProgram()
        {
            mGraphics = new GraphicsDeviceManager( this );
            mGraphics.PreferredBackBufferWidth = 480;
            mGraphics.PreferredBackBufferHeight = 800;
            Content.RootDirectory = "Content";
            IsMouseVisible = true;
        }

        public AScreenManager screenManager
        {
            get { return mManager; }
        }

        protected override void Initialize()
        {
            mManager = new AScreenManager( this, new ADevices( this, new AStorage() ) );
            Components.Add( mManager );
            AApp.instance.screenManager = mManager;
            base.Initialize();

            var logo = new AScreenLogo();
            logo.signal_exitScreen += slot_logoExit;
            mManager.addScreen( logo );
        }

        /// <summary>
        /// After the logo: the game with its saved progress, starting at the menu.
        /// </summary>
        private void slot_logoExit()
        {
            mApplication = new AApplication( mManager );
            mApplication.restore();
            mApplication.run();
        }

        /// <summary>
        /// The program ends (the exit button or the window's close box): progress is saved, once
        /// the game exists.
        /// </summary>
        protected override void OnExiting( object sender, ExitingEventArgs args )
        {
            if( mApplication != null )
                mApplication.save();
            base.OnExiting( sender, args );
        }

        /// <summary>
        /// The hook every scenario calls once its board is built; the program adds nothing to it.
        /// </summary>
        public static void makeLevel( Level.AScenario.IController controller )
        {
        }

        [STAThread]
        public static void Main()
        {
            using( var program = new AProgram() )
                program.Run();
        }
    }
}
