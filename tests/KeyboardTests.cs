// Symbol.Keyboard (016): KeyPad against the keybddr, DispAPI32 key light, Rcm2API32 and coredll GetKeyState stand-ins.
using System;
using System.Collections.Generic;
using Symbol.Keyboard;
using Xunit;

namespace Tests
{
    public class KeyboardTests : IDisposable
    {
        /// <summary>
        /// A fresh directory per test; a KeyPad is only created once a test calls Open.
        /// </summary>
        readonly StubDir dir = new StubDir();
        /// <summary>
        /// Kept so Dispose can release the pad on the UI thread, where Open created it.
        /// </summary>
        KeyPad pad;

        public void Dispose()
        {
            if (pad != null)
                UiThread.Run(() => pad.Dispose());
            dir.Dispose();
        }

        KeyPad Open()
        {
            // A nonzero keyboard value in the terminal configuration makes the keypad count as
            // present.
            dir.Write("terminal.txt", "keyboard=0x101\n");
            return pad = UiThread.Run(() => new KeyPad());
        }

        [Fact]
        public void KeyPadNeedsAKeypadFromTheRegistryOrTheTerminalConfiguration()
        {
            // With neither a registry flag nor a terminal entry, the constructor throws a plain
            // Exception.
            Assert.Equal("Keyboard is not available!", Assert.Throws<Exception>(() => new KeyPad()).Message);
            dir.Write("terminal.txt", "keyboard=0\n");
            // A keyboard value of 0 still counts as no keypad.
            Assert.Throws<Exception>(() => new KeyPad());
            // The registry flag alone is enough, with terminal.txt still saying 0.
            dir.Registry("[HKEY_LOCAL_MACHINE\\Software\\Symbol\\Keyboard\\Settings]\n\"KeyboardPresent\"=dword:00000001\n");
            new KeyPad().Dispose();
            Open();
        }

        [Fact]
        public void AlphaModeIsSetAndReadBack()
        {
            KeyPad p = Open();
            p.AlphaMode = false;
            Assert.False(p.AlphaMode);
            p.AlphaMode = true;
            Assert.True(p.AlphaMode);
        }

        [Fact]
        public void SetKeyStateChangesTheKeyStatesAndAlphaMode()
        {
            KeyPad p = Open();
            // Setting NUMLOCK here clears AlphaMode. The next call, which passes true, turns it
            // back on.
            p.SetKeyState(KeyStates.KEYSTATE_NUMLOCK | KeyStates.KEYSTATE_UNSHIFT, KeyStates.KEYSTATE_NUMLOCK, false);
            Assert.False(p.AlphaMode);
            p.SetKeyState(KeyStates.KEYSTATE_UNSHIFT, KeyStates.KEYSTATE_UNSHIFT, true);
            Assert.True(p.AlphaMode);
        }

        [Fact]
        public void KeyLiteModeAndTimeoutAreSetTogetherButChangedApart()
        {
            KeyPad p = Open();
            p.KeyLiteMode = KeyLiteStates.KeyLite_State_Timeout;
            p.KeyLiteTimeout = 25;
            Assert.Equal(KeyLiteStates.KeyLite_State_Timeout, p.KeyLiteMode);
            Assert.Equal(25, p.KeyLiteTimeout);
            p.KeyLiteMode = KeyLiteStates.KeyLite_State_On;
            // Changing the mode leaves the stored timeout alone.
            Assert.Equal(25, p.KeyLiteTimeout);
            Assert.Equal(0xA0000001, (uint)Assert.Throws<Symbol.Exceptions.OperationFailureException>(() => p.KeyLiteMode = (KeyLiteStates)7).Result);
            // The rejected mode (7) does not replace the current one.
            Assert.Equal(KeyLiteStates.KeyLite_State_On, p.KeyLiteMode);
        }

        [Fact]
        public void AlphaNotifyAndKeyStateNotifyOnKeyPresses()
        {
            KeyPad p = Open();
            // Starts from a known key state before any key is pressed.
            p.SetKeyState(KeyStates.KEYSTATE_UNSHIFT, 0, false);
            var alpha = new List<KeyboardEventArgs>();
            var states = new List<KeyboardEventArgs>();
            KeyPad.KeyboardEventHandler onAlpha = (s, e) => { lock (alpha) alpha.Add(e); };
            // onAlpha is added twice, yet the test expects one event per press. Handlers are
            // attached on the UI thread and fill lists under a lock, because the events arrive on
            // another thread.
            UiThread.Run(() => { p.AlphaNotify += onAlpha; p.AlphaNotify += onAlpha; p.KeyStateNotify += (s, e) => { lock (states) states.Add(e); }; });
            // Two presses: shift, then alpha. Each press raises KeyStateNotify; only the alpha
            // press raises AlphaNotify.
            dir.Write("keys.txt", "shift\nalpha\n");
            Assert.True(Wait.Until(() => states.Count == 2 && alpha.Count == 1));
            // Each handler once; the key state carries shift and num lock, the modifier is the key pressed.
            Assert.Equal(KeyStates.KEYSTATE_SHIFT | KeyStates.KEYSTATE_NUMLOCK, alpha[0].KeyState);
            Assert.Equal(KeyStates.KEYSTATE_NUMLOCK, alpha[0].ActiveModifier);
            Assert.Equal(KeyStates.KEYSTATE_SHIFT, states[0].KeyState);
            Assert.False(p.AlphaMode);
            // A single removal is enough to stop all alpha events for this handler.
            UiThread.Run(() => p.AlphaNotify -= onAlpha);
            // The new file repeats the first two lines. The test waits for just one more key-state
            // event and expects no further alpha event.
            dir.Write("keys.txt", "shift\nalpha\nalpha\n");
            Assert.True(Wait.Until(() => states.Count == 3));
            Assert.Single(alpha);
        }
    }
}
