/*
 * Holds a replaceable clock delegate that returns local time until some code assigns a different
 * one.
 */
using System;

namespace AssetsOptimizer.Core
{
    internal static class SystemDateTime
    {
        
        private static Func<DateTime> now = () => DateTime.Now;
        public static Func<DateTime> Now
        {
            get { return now; }
            set { now = value; }
        }
    }
}
