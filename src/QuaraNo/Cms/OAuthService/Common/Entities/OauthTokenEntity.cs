/*
 * Maps one token row: the app and account it belongs to, its access type, the access and refresh
 * token strings, the redirect URL, and the creation, modification and expiry times. Each property
 * is a thin accessor over the base entity's column values keyed by OauthTokenFields, so the entity
 * carries no state beyond what EntityBase stores. Getter and setter of a property always name the
 * same field, so a written value reads back through the same column.
 */
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.OAuthService.Common.Entities
{
    public class OauthTokenEntity : EntityBase
    {
        /// <summary>
        /// Passes the token table descriptor to the base class, which the column accessors below
        /// depend on.
        /// </summary>
        public OauthTokenEntity() : base(OauthTokenFields.Table)
        {
            
        }

        public uint Id
        {
            get => GetValue<uint>(OauthTokenFields.Id.Field);
            set => this[OauthTokenFields.Id.Field] = value;
        }

        public
            uint? FkApp
        {
            get => GetValue<
                uint?>(OauthTokenFields.FkApp.Field);
            set => this[OauthTokenFields.FkApp.Field] = value;
        }

        public
            uint? FkAccount
        {
            get => GetValue<
                uint?>(OauthTokenFields.FkAccount.Field);
            set => this[OauthTokenFields.FkAccount.Field] = value;
        }

        /// <summary>
        /// A nullable enum, so a row may carry no access type at all.
        /// </summary>
        public OauthTokenAccessType? AccessType
        {
            get => GetValue<OauthTokenAccessType?>(OauthTokenFields.AccessType.Field);
            set => this[OauthTokenFields.AccessType.Field] = value;
        }

        public string AccessToken
        {
            get => GetValue<string>(OauthTokenFields.AccessToken.Field);
            set => this[OauthTokenFields.AccessToken.Field] = value;
        }

        public string RefreshToken
        {
            get => GetValue<string>(OauthTokenFields.RefreshToken.Field);
            set => this[OauthTokenFields.RefreshToken.Field] = value;
        }

        public string RedirectUrl
        {
            get => GetValue<string>(OauthTokenFields.RedirectUrl.Field);
            set => this[OauthTokenFields.RedirectUrl.Field] = value;
        }

        /// <summary>
        /// DateValidTill and TokenTimeout are separate columns, and nothing here derives one from
        /// the other, so a caller that changes one must keep the other consistent itself.
        /// </summary>
        public
            System.DateTime? DateValidTill
        {
            get => GetValue<
                System.DateTime?>(OauthTokenFields.DateValidTill.Field);
            set => this[OauthTokenFields.DateValidTill.Field] = value;
        }

        public
            int? TokenTimeout
        {
            get => GetValue<
                int?>(OauthTokenFields.TokenTimeout.Field);
            set => this[OauthTokenFields.TokenTimeout.Field] = value;
        }

        public
            System.DateTime? DateCreated
        {
            get => GetValue<
                System.DateTime?>(OauthTokenFields.DateCreated.Field);
            set => this[OauthTokenFields.DateCreated.Field] = value;
        }

        public
            System.DateTime? DateModified
        {
            get => GetValue<
                System.DateTime?>(OauthTokenFields.DateModified.Field);
            set => this[OauthTokenFields.DateModified.Field] = value;
        }

    }
}
