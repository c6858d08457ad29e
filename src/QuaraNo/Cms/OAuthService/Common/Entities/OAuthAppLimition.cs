/*
 * Limitation modes an OAuth app can carry: None or Scope.
 */
using System.ComponentModel.DataAnnotations;
using QuaraNo.Cms.Entities;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities;

public enum OAuthAppLimition
{
    None = 0,
    Scope = 1
}
