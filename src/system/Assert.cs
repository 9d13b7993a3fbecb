/*
 * Checks a condition. A failure throws in debug builds; in other builds it is reported as an error
 * stat event with the current stack trace, and execution continues.
 */
using System;
using system.stat;
using UnityEngine;

namespace system
{
    public static class Assert
    {
        public static void True(bool condition, string message)
        {
            if (!condition)
            {
                if (Debug.isDebugBuild)
                {
                    throw new InvalidOperationException(message);
                }

                StatEvents.Error("AssertTrueFail: " + message, Environment.StackTrace);
            }
        }
    }
}
