/*
 * Checks the mask state handler and the mask handler from DmsServiceProvider on made-up window
 * handles. The state handler keeps one state per handle, from CreateMaskState until
 * RemoveMaskState. Calls that go through Win32 either return quietly or, for the init check, throw
 * a type-load error.
 */
using System;
using System.Diagnostics;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Presentation;
using Torderel.PeldeRel.Shared.Presentation;
using Xunit;

namespace Enterprise.Tests.P019
{
    /// <summary>
    /// The archive mask window handling (019). Under Mono there is no user32: the Win32 lookups fail inside the
    /// handler, which records them and goes on; the per-window state is plain managed code.
    /// </summary>
    public class MaskWindowTests
    {
        private static IntPtr NewHandle()
        {
            // A random value from 0x10000 up to, but not including, 0x7FFFFFFF. It stays above the
            // low range and fits a positive int, so ToInt32 does not overflow.
            return new IntPtr(new Random().Next(0x10000, 0x7FFFFFFF));
        }

        [Fact]
        public void MaskStateIsTrackedPerTopLevelWindowAndRemoved()
        {
            IDmsMaskStateHandler stateHandler = DmsServiceProvider.GetService<IDmsMaskStateHandler>();
            IntPtr window = NewHandle();

            stateHandler.CreateMaskState(window);
            stateHandler.GetMaskState(window)["MANDANT_ID"] = "42";
            stateHandler.GetMaskState(window).HasErledigerVorbelegung = true;

            Assert.Equal("42", stateHandler.GetMaskState(window)["MANDANT_ID"]);
            Assert.True(stateHandler.GetMaskState(window).HasErledigerVorbelegung);
            stateHandler.RemoveMaskState(window);
            Assert.Null(stateHandler.GetMaskState(window));
        }

        [Fact]
        public void InitAndModalityFollowTheWin32PathWithoutThrowingAndTheInitCheckReachesUser32()
        {
            IDmsMaskHandler maskHandler = DmsServiceProvider.GetService<IDmsMaskHandler>();
            int control = NewHandle().ToInt32();

            // Init, TrySetModal and ResetSetModal must all return without throwing, although the
            // handle belongs to no window.
            maskHandler.Init(new object(), control, "Index mask");
            DmsUiHelperService.TrySetModal(new IntPtr(control), Process.GetCurrentProcess().Id);
            DmsUiHelperService.ResetSetModal(new IntPtr(control));

            // ThrowsAny also accepts subclasses of TypeLoadException, such as DllNotFoundException
            // and EntryPointNotFoundException.
            Assert.ThrowsAny<TypeLoadException>(() => maskHandler.IsMaskInitialized(control));
        }

        [Fact]
        public void CreatingTheStateTwiceStartsAnEmptyStateAndZeroHandlesAreNotStored()
        {
            IDmsMaskStateHandler stateHandler = DmsServiceProvider.GetService<IDmsMaskStateHandler>();
            IntPtr window = NewHandle();
            stateHandler.CreateMaskState(window);
            stateHandler.GetMaskState(window)["AUFTRAG_AJ_NR"] = "2024 - 000001";

            // A second CreateMaskState for the same handle replaces the state, so the key set
            // earlier reads null. A zero handle gets no state at all.
            stateHandler.CreateMaskState(window);
            stateHandler.CreateMaskState(IntPtr.Zero);

            Assert.Null(stateHandler.GetMaskState(window)["AUFTRAG_AJ_NR"]);
            Assert.Null(stateHandler.GetMaskState(IntPtr.Zero));
            stateHandler.RemoveMaskState(window);
        }

        [Fact]
        public void AControlHandleOfZeroOrBelowIsNeverInitialized()
        {
            IDmsMaskHandler maskHandler = DmsServiceProvider.GetService<IDmsMaskHandler>();

            // Handles of zero or below give false here, not the type-load error a positive handle
            // produces above.
            Assert.False(maskHandler.IsMaskInitialized(0));
            Assert.False(maskHandler.IsMaskInitialized(-5));
            Assert.Equal(IntPtr.Zero, maskHandler.GetViaChildControl(0, null));
        }
    }
}
