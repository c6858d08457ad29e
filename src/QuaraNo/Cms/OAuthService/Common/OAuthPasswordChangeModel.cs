/*
 * Extends PasswordChangeModel with an Id and Key that pass through EncryptedSerializer in JSON,
 * and two URLs that MVC model binding never fills from the request.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Common.Models;
using QuaraNo.Cms.Portal.Account;
using QuaraNo.Common.Convert;

namespace QuaraNo.Cms.OAuthService.Common
{
    public class OAuthPasswordChangeModel : PasswordChangeModel
    {
        [Required]
        [JsonConverter(typeof(EncryptedSerializer))]
        public uint? Id { get; set; }
        [JsonConverter(typeof(EncryptedSerializer))]
        public uint? Key { get; set; }
        [Microsoft.AspNetCore.Mvc.ModelBinding.BindNever]
        public string ChangePasswordUrl { get; set; }
        [Microsoft.AspNetCore.Mvc.ModelBinding.BindNever]
        public string CancelUrl { get; set; }
    }
}
