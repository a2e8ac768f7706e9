/*
 * Drives the options screen through the running application window. The constructor opens the menu
 * and waits, so both screens exist before the test looks them up. One test then walks through
 * Cancel, Apply, the progress reset and the culture switch in that order, sharing the same devices
 * and level state throughout. Each step reopens the options screen from the menu before acting on
 * it. The culture step runs last and restores the original culture in a finally block.
 */
using System.Collections.Generic;
using System.Linq;
using Obbelia.GUI;
using Obbelia.SystemProgram.Devices;
using TelteRen.Applications.Menu;
using TelteRen.GameTree.Score;
using TelteRen.Level;
using Xunit;

namespace TelteRen.Tests
{
    /// <summary>
    /// Classes in the "window" collection share the AWindow fixture, and xUnit runs them one at a
    /// time rather than in parallel.
    /// </summary>
    [Collection( "window" )]
    public class AOptionsTests
    {
        private readonly AUser mUser;
        private readonly AScreenMenu mMenu;
        private readonly AScreenOptions mOptions;

        public AOptionsTests( AWindow window )
        {
            mUser = new AUser( window );
            AUser.call( mUser.application, "slot_menu" );
            mUser.wait();
            mMenu = mUser.screen<AScreenMenu>( "mScreenMenu" );
            mOptions = mUser.screen<AScreenOptions>( "mScreenOptions" );
        }

        /// <summary>
        /// Reads the three switches in a fixed order: sound, music, vibration. clickToggles flips
        /// them in this order and the saved values are compared in it too.
        /// </summary>
        private static bool[] toggles( ADevices devices )
        {
            return new[] { devices.sound.enabled, devices.music.enabled, devices.vibration.enabled };
        }

        /// <summary>
        /// Clicking each toggle once inverts all three, so after Apply every value must be the
        /// negation of its earlier one.
        /// </summary>
        private void clickToggles()
        {
            foreach( var field in new[] { "mButtonSound", "mButtonMusic", "mButtonVibration" } )
                mUser.click( mOptions, field );
        }

        /// <summary>
        /// Answers the message box on top: 0 is its YES button, 1 its NO.
        /// </summary>
        private void answer( int button )
        {
            // Assert.IsType fails the test if the top screen is not a message box, and returns it
            // typed so its private button list can be read.
            var box = Assert.IsType<AMessageBox>( mUser.top );
            mUser.click( AUser.get<List<AControlButton>>( box, "mButtons" )[button] );
        }

        [Fact]
        public void optionsKeepTogglesOnApplyResetOnYesAndSwitchTheCulture()
        {
            var devices = mUser.manager.devices;
            var gui = AUser.get<ADockwidget>( mOptions, "mGUI" );
            var before = toggles( devices );

            // toggles dropped on Cancel, kept and saved on Apply
            mUser.click( mMenu, "mButOptions" );
            clickToggles();
            mUser.click( gui, "mButCancel" );
            // Cancel must leave the devices exactly as they were, with all three flips dropped.
            Assert.Equal( before, toggles( devices ) );

            mUser.click( mMenu, "mButOptions" );
            clickToggles();
            mUser.click( gui, "mButApply" );
            // Example: a before of {true, true, false} gives an after of {false, false, true}.
            var after = before.Select( b => !b ).ToArray();
            Assert.Equal( after, toggles( devices ) );
            // as the next start reads them from the disk
            var saved = new AStorage();
            // A fresh AStorage reads back what Apply wrote. Each default is the old value, so a
            // key that was never saved would read back as before and fail the comparison.
            Assert.Equal( after, new[] { saved.readBoolean( "sound", before[0] ), saved.readBoolean( "music", before[1] ), saved.readBoolean( "vibration", before[2] ) } );

            // reset only after Yes in its confirmation
            var levels = AUser.get<AManagerLevels>( mUser.application, "mLevels" ).mainLevels;
            // Level 1 is marked completed with a winning score first, so the reset has progress to
            // clear.
            var score = new AScore();
            score.wins();
            levels.level( 0 ).levelCompleted( score );
            mUser.click( mMenu, "mButOptions" );
            // The reset button has no field to look it up by, so it is found among the options
            // dock's children by its localized caption. Single fails if none or several match.
            var reset = gui.childs.OfType<AButtonTextData>().Single( b => b.text == Resources.strings.GUI_options_reset );
            mUser.click( reset );
            // Answering NO (1) must leave level 1 completed.
            answer( 1 );
            Assert.True( levels.level( 0 ).isCompleted() );
            mUser.click( reset );
            answer( 0 );
            // After YES (0), level 1 is no longer completed and level 2 is not open.
            Assert.False( levels.level( 0 ).isCompleted() );
            Assert.False( levels.level( 1 ).isOpenLevel() );

            // the culture switch applies, then asks for a reload
            string culture = devices.culture.getCurrent();
            try
            {
                mUser.click( mMenu, "mButOptions" );
                mUser.click( mOptions, "mButtonCulture" );
                mUser.click( gui, "mButApply" );
                answer( 0 );
                // The culture button changes the current culture on Apply, and answering YES to
                // the reload prompt brings the menu back on top.
                Assert.NotEqual( culture, devices.culture.getCurrent() );
                Assert.Same( mMenu, mUser.top );
            }
            finally
            {
                // Puts the culture back even when an assertion failed, so later tests in the
                // collection start from the original one.
                devices.culture.setCurrent( culture );
            }
        }
    }
}
