/*
 * An exception whose message is prefixed with the name of the method that created it, found by
 * walking the call stack.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace DalraVel
{
    class DalraVelException : Exception
        {
            public DalraVelException()
                : base() { }

            public DalraVelException(string message)
                : base(String.Format("{0}: {1}", GetCurrentMethod(), message)) { }

            [MethodImpl(MethodImplOptions.NoInlining)]
            public static string GetCurrentMethod()
            {
                StackTrace st = new StackTrace();
                // Frame 0 is this method, frame 1 the constructor, and frame 2 the code that
                // created the exception.
                StackFrame sf = st.GetFrame(2);

                return sf.GetMethod().Name;
            }
        }
}
