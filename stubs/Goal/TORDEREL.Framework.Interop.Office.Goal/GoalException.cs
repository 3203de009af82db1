// Stand-in for the Goal framework: the error that its object model raises.
using System;

namespace TORDEREL.Framework.Interop.Office.Goal
{
    [Serializable]
    public class GoalException : Exception
    {
        public GoalException(string message) : base(message)
        {
        }
    }
}
