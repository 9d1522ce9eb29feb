// Stand-in for the Options base class of the old Mono.GetOptions library. A small replacement
// written for this project from its callers only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace Mono.GetOptions
{
    /// <summary>
    /// Base class for command-line options. Subclasses mark properties or fields with
    /// <see cref="OptionAttribute"/>, and <see cref="ProcessArgs"/> fills them in.
    /// </summary>
    public class Options
    {
        private const BindingFlags MemberFlags =
            BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        /// <summary>
        /// Sets the options found in <paramref name="args"/>. <c>--name:value</c> or
        /// <c>--name=value</c> sets an option to value (converted to the member's type); a bare
        /// <c>--name</c> sets a bool option to true. Names match without regard to case. A lone
        /// <c>--</c> ends option processing.
        /// </summary>
        /// <param name="args">The command-line arguments.</param>
        /// <returns>The arguments that are not known options, in their original order.</returns>
        /// <exception cref="ArgumentException">A known option that is not bool has no value, or
        /// its value cannot be converted.</exception>
        public string[] ProcessArgs(string[] args)
        {
            List<string> remaining = new List<string>();
            if (args == null)
            {
                return remaining.ToArray();
            }

            bool optionsEnded = false;
            foreach (string arg in args)
            {
                if (optionsEnded || arg == null || !arg.StartsWith("--", StringComparison.Ordinal))
                {
                    remaining.Add(arg);
                    continue;
                }
                if (arg == "--")
                {
                    optionsEnded = true;
                    continue;
                }

                string body = arg.Substring(2);
                int separator = body.IndexOfAny(new[] { ':', '=' });
                string name = separator < 0 ? body : body.Substring(0, separator);
                string value = separator < 0 ? null : body.Substring(separator + 1);

                MemberInfo member = FindOption(name);
                if (member == null)
                {
                    remaining.Add(arg);
                    continue;
                }
                SetOption(member, arg, value);
            }
            return remaining.ToArray();
        }

        private MemberInfo FindOption(string name)
        {
            List<MemberInfo> members = new List<MemberInfo>();
            members.AddRange(GetType().GetProperties(MemberFlags));
            members.AddRange(GetType().GetFields(MemberFlags));
            foreach (MemberInfo member in members)
            {
                OptionAttribute option = (OptionAttribute)Attribute.GetCustomAttribute(member, typeof(OptionAttribute));
                if (option != null && string.Equals(option.LongName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return member;
                }
            }
            return null;
        }

        private void SetOption(MemberInfo member, string arg, string value)
        {
            PropertyInfo property = member as PropertyInfo;
            FieldInfo field = member as FieldInfo;
            Type type = property != null ? property.PropertyType : field.FieldType;

            object converted;
            if (value == null)
            {
                if (type != typeof(bool))
                {
                    throw new ArgumentException("Option " + arg + " needs a value, as in " + arg + ":value.");
                }
                converted = true;
            }
            else
            {
                try
                {
                    converted = Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
                {
                    throw new ArgumentException("Option " + arg + ": '" + value + "' is not a valid " + type.Name + ".", e);
                }
            }

            object target = IsStatic(member) ? null : this;
            if (property != null)
            {
                property.SetValue(target, converted, null);
            }
            else
            {
                field.SetValue(target, converted);
            }
        }

        private static bool IsStatic(MemberInfo member)
        {
            PropertyInfo property = member as PropertyInfo;
            if (property != null)
            {
                MethodInfo setter = property.GetSetMethod(true);
                return setter != null && setter.IsStatic;
            }
            return ((FieldInfo)member).IsStatic;
        }
    }
}
