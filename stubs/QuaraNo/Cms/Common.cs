// Stand-in for the maker's framework (QuaraNo.Cms.Common): exceptions with status codes, sign-in models,
// encrypted keys on ASP.NET Data Protection, response models, caching and small helpers.
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.DataProtection;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json;
using QuaraNo.Cms.Account;
using QuaraNo.Common;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.Common
{
    /// <summary>An exception that answers the request with its status code.</summary>
    public class CmsExceptionBase(int? statusCode, string message) : Exception(message)
    {
        public int? StatusCode { get; } = statusCode;
    }

    public class NotAuthorizedException() : CmsExceptionBase(HttpStatusCodes.Unauthorized, "Not authorized");

    public class InvalidRequestException() : CmsExceptionBase(HttpStatusCodes.BadRequest, "Invalid request");

    public class PageNotFoundException() : CmsExceptionBase(HttpStatusCodes.NotFound, "Page not found");

    public enum SignInState
    {
        Valid,
        Valid2,
        ErrorPasswordValidationRequirementsNotMet,
        ErrorPasswordValidationDontMatch,
        ErrorWrongOTP,
        ErrorMissingOTP,
        ErrorIncorrectLoginPassword,
        ErrorAccountLockedOut,
        ErrorMissingLoginPassword,
        ErrorMissingEmail
    }

    public class SignInModel
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public LoginKey Key { get; set; }

        [JsonIgnore]
        public ValidationState Validation { get; set; }

        /// <summary>The ids travel encrypted, so a client can't point them at another activity.</summary>
        public class LoginKey
        {
            [JsonConverter(typeof(EncryptedSerializer))]
            public uint? FkActivity { get; set; }

            [JsonConverter(typeof(EncryptedSerializer))]
            public uint? FkSession { get; set; }

            [JsonConverter(typeof(EncryptedSerializer))]
            public uint? FkAccount { get; set; }
        }

        public class ValidationState : IDisposable
        {
            public SignInState State { get; set; }
            public string Error { get; set; }
            public Exception Ex { get; set; }
            public string FormId { get; set; }
            internal AccountModel Account { get; set; }

            public void Dispose()
            {
                Account = null;
            }
        }
    }

    public class CmsSettings
    {
        /// <summary>When set, a sign-in must come from a page of the same host.</summary>
        public bool RefererValidation { get; set; }
    }

    /// <summary>Reads the section Cms of the configuration.</summary>
    public class CmsSettingsHelper(IConfiguration configuration)
    {
        public CmsSettings Settings { get; } = configuration.GetSection("Cms").Get<CmsSettings>() ?? new();
    }

    /// <summary>Encrypts objects as JSON with ASP.NET Data Protection; a changed value does not decrypt.</summary>
    public class EncrypedKeyhelper(IDataProtectionProvider provider)
    {
        private readonly IDataProtector _protector = provider.CreateProtector("QuaraNo.Cms.EncryptedKey");

        internal static EncrypedKeyhelper Default { get; set; }

        public string EncryptObject<T>(T value) => WebEncoders.Base64UrlEncode(_protector.Protect(Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value))));

        public T DecryptObject<T>(string value) => TryDecrypt(value, out T result) ? result : default;

        internal bool TryDecrypt<T>(string value, out T result)
        {
            try
            {
                result = JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(_protector.Unprotect(WebEncoders.Base64UrlDecode(value))));
                return true;
            }
            catch (Exception ex) when (ex is CryptographicException or FormatException or JsonException)
            {
                result = default;
                return false;
            }
        }
    }

    public class CmsEncryptedKey(EncrypedKeyhelper helper)
    {
        public string Get(object value) => helper.EncryptObject(value);

        public T Retrieve<T>(string value) => value is not null && helper.TryDecrypt(value, out T result) ? result : throw new InvalidRequestException();
    }

    /// <summary>Writes a value as its encrypted key and reads it back; a key that fails to decrypt reads as null.</summary>
    public class EncryptedSerializer : JsonConverter
    {
        public override bool CanConvert(Type objectType) => true;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(value is null ? null : EncrypedKeyhelper.Default.EncryptObject(value));

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
            reader.Value is string key ? ConvertValue.To(EncrypedKeyhelper.Default.DecryptObject<object>(key), objectType) : null;
    }

    public class VerboseResponseResult<T>
    {
        public bool Succes { get; set; }
        public T Data { get; set; }
        public string Error { get; set; }
        public string Redirect { get; set; }
        public string FormID { get; set; }
        public object FormData { get; set; }

        /// <summary>Set by an autoload answer when a further page may follow.</summary>
        public bool? More { get; set; }

        public void SetError(Exception ex)
        {
            Succes = false;
            Error = ex.Message;
        }

        public void SetError(ModelStateDictionary modelState)
        {
            Succes = false;
            Error = string.Join(" ", modelState.Where(e => e.Value!.Errors.Count > 0).Select(e => $"{e.Key}: {string.Join(", ", e.Value!.Errors.Select(x => x.ErrorMessage))}"));
        }
    }

    public class VerboseResponseResult : VerboseResponseResult<object>
    {
    }

    /// <summary>Keeps a method's output until the latest value of a dependency field changes.</summary>
    public class CacheMethodOutput<T>
    {
        private readonly object _lock = new();
        private string _stamp;
        private T _value;

        public List<iEntityField> Dependencies { get; set; } = [];

        public T GetObject(Func<T> load)
        {
            string stamp;
            using (var entityHelper = EntityHelper.Create())
            {
                stamp = string.Join("|", Dependencies.Select(d => entityHelper.Read($"SELECT MAX({d.Name}) FROM {d.Table.Name}", [])[0][0]));
            }
            lock (_lock)
            {
                if (_stamp != stamp || _value is null)
                {
                    _value = load();
                    _stamp = stamp;
                }
                return _value;
            }
        }
    }

    public static class CmsExtensions
    {
        /// <summary>Trimmed text; null stays null.</summary>
        public static string Slim(this string value) => value?.Trim();

        public static bool IsEmpty<T>(this IEnumerable<T> values) => values is null || !values.Any();

        public static List<string> SplitInWords(this string value) => (value ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries).ToList();

        /// <summary>Null when there is no value, the value otherwise, even an empty one.</summary>
        public static string AsString(this StringValues values) => values.Count == 0 ? null : values.ToString();

        /// <summary>Trimmed and cut to the field's length; empty text becomes null.</summary>
        public static string NormalizeResponse(this string value, EntityField field)
        {
            value = value.Slim();
            if (string.IsNullOrEmpty(value)) return null;
            return field.Length > 0 && value.Length > field.Length ? value[..field.Length] : value;
        }

        public static DateTime? ToLocalTime(this DateTime? value) => value?.ToLocalTime();

        public static CmsRequestContext RequestContext(this FilterContext context) => context.HttpContext.RequestServices.GetRequiredService<CmsRequestContext>();
    }
}
