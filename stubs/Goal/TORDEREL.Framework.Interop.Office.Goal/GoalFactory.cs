// Stand-in for the Goal framework: creates the object-model class that implements the interface
// named by its full name, with the constructor that takes the given arguments.
using System;
using System.Linq;
using System.Reflection;

namespace TORDEREL.Framework.Interop.Office.Goal
{
    public static class GoalFactory
    {
        public static object CreateInstance(string typeName, params object[] parameters)
        {
            var type = typeof(GoalFactory).Assembly.GetTypes()
                .FirstOrDefault(t => t.IsClass && !t.IsAbstract && t.GetInterfaces().Any(i => i.FullName == typeName));
            if (type == null)
                throw new GoalException("No Goal class implements " + typeName + ".");
            try
            {
                return Activator.CreateInstance(type, parameters);
            }
            catch (TargetInvocationException exception)
            {
                throw exception.InnerException ?? exception;
            }
        }
    }
}
