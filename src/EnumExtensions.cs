using System;
using System.ComponentModel;
using System.Linq;

namespace Fortress.Pronect
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The value's [Description] text where it has one, else the value's name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var name = value.ToString();
            var attribute = value.GetType().GetField(name)?
                .GetCustomAttributes(typeof(DescriptionAttribute), false)
                .Cast<DescriptionAttribute>()
                .FirstOrDefault();
            return attribute?.Description ?? name;
        }
    }
}
