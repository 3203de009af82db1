/*
 * Gives test modules their own component value and a module list where None is 0 and TestCode is
 * 1.
 */
namespace Torderel.PeldeRel.Shared.Interfaces.Recorder.OpCodes
{
    public abstract class TestComponent : DmsApplication
    {
        protected const DmsApplication.Component COMPONENT = DmsApplication.Component.Test;


        protected TestComponent()
        { }

        protected enum Module
        {
            None,

            TestCode
        }
    }
}
