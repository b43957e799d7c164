/*
 * Exception thrown when the required configuration section cannot be found.
 */
using System;

namespace AssetsOptimizer.Configuration
{
    public class InvalidConfigurationException : Exception
    {
        public InvalidConfigurationException(string errorMessage) : base(errorMessage)
        {
        }
    }
}
