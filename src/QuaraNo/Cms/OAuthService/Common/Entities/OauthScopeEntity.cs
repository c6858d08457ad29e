/*
 * Maps one row of the scope table: a scope string, its description and a last-modified time. Each
 * accessor goes through the base entity's column store keyed by OauthScopeFields, so reading a
 * property returns whatever value was last written to that column.
 */
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities
{
    public class OauthScopeEntity : EntityBase
    {
        public OauthScopeEntity() : base(OauthScopeFields.Table)
        {
            
        }

        public uint Id
        {
            get => GetValue<uint>(OauthScopeFields.Id.Field);
            set => this[OauthScopeFields.Id.Field] = value;
        }

        public string Description
        {
            get => GetValue<string>(OauthScopeFields.Description.Field);
            set => this[OauthScopeFields.Description.Field] = value;
        }

        /// <summary>
        /// The text form of the scope, kept apart from the numeric Id that the uint foreign keys
        /// elsewhere hold.
        /// </summary>
        public string Scope
        {
            get => GetValue<string>(OauthScopeFields.Scope.Field);
            set => this[OauthScopeFields.Scope.Field] = value;
        }

        public
            System.DateTime? DateModified
        {
            get => GetValue<
                System.DateTime?>(OauthScopeFields.DateModified.Field);
            set => this[OauthScopeFields.DateModified.Field] = value;
        }

    }
}
