// Stand-in for the OptionAttribute of the old Mono.GetOptions library. A small replacement
// written for this project from its callers only.
using System;

namespace Mono.GetOptions
{
    /// <summary>
    /// Marks a property or field of an <see cref="Options"/> subclass as a command-line option.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class OptionAttribute : Attribute
    {
        /// <summary>
        /// Declares an option named <paramref name="longName"/>, given on the command line as
        /// <c>--longName</c>.
        /// </summary>
        /// <param name="description">What the option does, for help text.</param>
        /// <param name="longName">The option's name, without leading dashes.</param>
        public OptionAttribute(string description, string longName)
        {
            Description = description;
            LongName = longName;
        }

        /// <summary>
        /// What the option does.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// The option's name, without leading dashes.
        /// </summary>
        public string LongName { get; private set; }
    }
}
