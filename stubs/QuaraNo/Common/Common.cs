// Stand-in for the maker's framework (QuaraNo.Common): value conversion, random salts and status codes.
using System.Globalization;
using System.Reflection;
using System.Security.Cryptography;

namespace QuaraNo.Common
{
    /// <summary>Marks the enum member taken when a value matches no member.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDefaultValueAttribute : Attribute
    {
    }

    /// <summary>Other names that convert to the enum member, such as wire values.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumAlternativeNamesAttribute(params string[] names) : Attribute
    {
        public string[] Names { get; } = names;
    }

    public static class HttpStatusCodes
    {
        public const int BadRequest = 400;
        public const int Unauthorized = 401;
        public const int NotFound = 404;
    }

    public static class ConvertValue
    {
        public static T To<T>(object value) => (T)To(value, typeof(T));

        /// <summary>
        /// Converts to the type, nullable types included. Enums match by name or alternative name
        /// (ignoring case) or by number, and fall back to their default member or null.
        /// </summary>
        public static object To(object value, Type type)
        {
            var nullable = Nullable.GetUnderlyingType(type);
            var target = nullable ?? type;
            if (value is null || value is DBNull || (value is string s0 && s0.Length == 0 && target != typeof(string)))
            {
                return nullable != null || !target.IsValueType ? null : target.IsEnum ? EnumDefault(target, null) : Activator.CreateInstance(target);
            }
            if (target.IsInstanceOfType(value)) return value;
            if (target.IsEnum) return ToEnum(value, target, nullable != null);
            if (target == typeof(string)) return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            if (target == typeof(bool) && value is string b) return b == "1" || bool.Parse(b);
            if (target == typeof(DateTime)) return value is string d ? DateTime.Parse(d, CultureInfo.InvariantCulture) : System.Convert.ToDateTime(value, CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        private static object ToEnum(object value, Type type, bool nullable)
        {
            if (value is not string name)
            {
                var number = System.Convert.ToInt64(value, CultureInfo.InvariantCulture);
                return Enum.IsDefined(type, Enum.ToObject(type, number)) ? Enum.ToObject(type, number) : EnumDefault(type, nullable);
            }
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var alternatives = field.GetCustomAttribute<EnumAlternativeNamesAttribute>()?.Names ?? [];
                if (string.Equals(field.Name, name, StringComparison.OrdinalIgnoreCase) || alternatives.Contains(name, StringComparer.OrdinalIgnoreCase))
                {
                    return field.GetValue(null);
                }
            }
            return long.TryParse(name, out var n) ? ToEnum(n, type, nullable) : EnumDefault(type, nullable);
        }

        private static object EnumDefault(Type type, bool? nullable)
        {
            var field = type.GetFields(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(f => f.IsDefined(typeof(EnumDefaultValueAttribute)));
            return field?.GetValue(null) ?? (nullable == true ? null : Activator.CreateInstance(type));
        }
    }
}

namespace QuaraNo.Common.Encryption
{
    public class RandomHelper
    {
        private const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>A random string of letters and digits of the given length.</summary>
        public string CreateSalt(int length) => RandomNumberGenerator.GetString(Characters, length);
    }
}
