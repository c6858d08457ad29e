/*
 * View model for the authorization confirm page. Id is required by model validation and goes to
 * and from JSON through EncryptedSerializer. Scope holds scope strings rather than ids.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using QuaraNo.Cms.Common;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthServices.Common;

public class OauthAuthorizationViewModel
{
    [Required]
    [JsonConverter(typeof(EncryptedSerializer))]
    public uint? Id { get; set; }

    public string Description { get; set; }

    public bool? Confirm { get; set; }

    public List<string> Scope { get; set; }

    public string Account { get; set; }

    public string Avatar { get; set; }

    public string ConfirmUrl { get; set; }
}
