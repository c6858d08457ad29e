// Stand-in for the maker's framework (QuaraNo.Cms.Account, QuaraNo.Cms.Login): accounts, salted password
// hashes and the login service.
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Common;
using QuaraNo.Cms.Entities;
using QuaraNo.Orm;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.Account
{
    public enum AccountStatus
    {
        Valid,
        Locked,
        RequiresPasswordChange,
        Inactive,
        Anonymous,
        Registered,
        New,
        RequiresVerification
    }

    public enum eAccountOrigin
    {
        Cms,
        OAuth
    }

    public interface iAccountModel
    {
        uint? Id { get; }
        string Name { get; }
        bool? IsActive { get; }
    }

    public class AccountModel : iAccountModel
    {
        public uint? Id { get; set; }
        public string Name { get; set; }
        public bool? IsActive { get; set; }
        public AccountStatus Status { get; set; }
        public List<string> Roles { get; set; }
        internal string PasswordHash { get; set; }
        internal string PasswordSalt { get; set; }
    }

    public class CmsAccountHelper
    {
        public iAccountModel GetAccount(EntityHelper entityHelper, AccountEntity account)
        {
            if (!account.Exists()) return null;
            return new AccountModel
            {
                Id = account.GetValue<uint>(AccountFields.Id),
                Name = account.GetValue<string>(AccountFields.Name),
                IsActive = account.GetValue<bool?>(AccountFields.IsActive),
                Status = account.GetValue<AccountStatus?>(AccountFields.Status) ?? AccountStatus.Valid,
                Roles = account.GetValue<string>(AccountFields.Roles)?.Split(',').Select(r => r.Trim()).ToList() ?? [],
                PasswordHash = account.GetValue<string>(AccountFields.PasswordHash),
                PasswordSalt = account.GetValue<string>(AccountFields.PasswordSalt),
            };
        }

        /// <summary>The account, only when it belongs to the domain.</summary>
        public iAccountModel GetAccountById(EntityHelper entityHelper, DomainEntity domain, uint id) => Find(entityHelper, domain, AccountFields.Id == id);

        internal AccountModel Find(EntityHelper entityHelper, DomainEntity domain, Condition condition)
        {
            if (domain is null) return null;
            var query = new Query()
                .SetTable(AccountFields.Table)
                .AddJoin(AccountFields.Relation.AccountDomain)
                .AddCondition(AccountDomainFields.FkDomain == domain.Id & condition)
                .AddGroup(AccountFields.Table);
            return (AccountModel)GetAccount(entityHelper, entityHelper.FetchEntity<AccountEntity>(query));
        }
    }

    public class AccountPasswordHelper
    {
        /// <summary>Hex SHA-256 of the salt followed by the password.</summary>
        public string Hash(string salt, string password) => Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(salt + password)));

        public bool Verify(AccountModel account, string password) =>
            account.PasswordHash is not null && CryptographicOperations.FixedTimeEquals(Encoding.ASCII.GetBytes(Hash(account.PasswordSalt ?? "", password)), Encoding.ASCII.GetBytes(account.PasswordHash.ToLowerInvariant()));
    }

    public class VerboseLoginResponseResult
    {
        public AccountStatus Status { get; set; }
        public iAccountModel Account { get; set; }
    }

    public interface ICmsLoginService
    {
        VerboseLoginResponseResult ValidateLogin(EntityHelper entityHelper, CmsRequestContext requestContext, IUrlHelper url, SignInModel model);
    }
}

namespace QuaraNo.Cms.Login
{
    /// <summary>Checks credentials against the accounts of the request's domain and signs the session in.</summary>
    public class CmsLoginService(ILogger<CmsLoginService> logger, CmsAccountHelper cmsAccountHelper, AccountPasswordHelper accountPasswordHelper, CmsSettingsHelper settingHelper) : ICmsLoginService
    {
        public VerboseLoginResponseResult ValidateLogin(EntityHelper entityHelper, CmsRequestContext requestContext, IUrlHelper url, SignInModel model)
        {
            using var validation = model.Validation = new SignInModel.ValidationState();
            if (!ValidateCredentials(requestContext, model))
            {
                return new() { Status = validation.State == SignInState.ErrorAccountLockedOut ? AccountStatus.Locked : AccountStatus.Inactive };
            }

            var account = validation.Account;
            if (account.Status == AccountStatus.Valid)
            {
                ValidateAndCreateSession(requestContext, entityHelper, account);
            }
            return new() { Status = account.Status, Account = account };
        }

        public bool ValidateReferer(CmsRequestContext requestContext, SignInModel model)
        {
            var referer = requestContext.HttpContext.Request.Headers.Referer.ToString();
            if (Uri.TryCreate(referer, UriKind.Absolute, out var uri) && uri.Host == requestContext.HttpContext.Request.Host.Host) return true;
            model.Validation.Error = "Invalid referer";
            return false;
        }

        /// <summary>Sets the validation state and, for good credentials, the account key.</summary>
        public bool ValidateCredentials(CmsRequestContext requestContext, SignInModel model)
        {
            var validation = model.Validation;
            if (string.IsNullOrWhiteSpace(model.Email)) return Fail(validation, SignInState.ErrorMissingEmail, "Email is required");
            if (string.IsNullOrEmpty(model.Password)) return Fail(validation, SignInState.ErrorMissingLoginPassword, "Password is required");

            using var entityHelper = EntityHelper.Create();
            var account = cmsAccountHelper.Find(entityHelper, requestContext.Domain, AccountFields.Email == model.Email.Trim());
            if (account is null || account.IsActive != true || !accountPasswordHelper.Verify(account, model.Password))
            {
                logger.LogInformation("Sign-in refused for {Email}", model.Email);
                return Fail(validation, SignInState.ErrorIncorrectLoginPassword, "Incorrect email or password");
            }
            if (account.Status == AccountStatus.Locked) return Fail(validation, SignInState.ErrorAccountLockedOut, "Account locked out");

            validation.State = SignInState.Valid;
            validation.Account = account;
            (model.Key ??= new()).FkAccount = account.Id;
            return true;
        }

        /// <summary>The stand-in's accounts have no second factor, so there is nothing to ask.</summary>
        public bool Validate2FaRequired(CmsRequestContext requestContext, SignInModel model) => true;

        public bool ValidateRequiresPasswordChange(CmsRequestContext requestContext, SignInModel model)
        {
            if (model.Validation.Account?.Status != AccountStatus.RequiresPasswordChange) return true;
            model.Validation.Error = "Password is required to be changed";
            return false;
        }

        /// <summary>Signs the request's session in to the account, making a session when there is none.</summary>
        protected virtual void ValidateAndCreateSession(CmsRequestContext requestContext, EntityHelper entityHelper, iAccountModel account)
        {
            requestContext.Session.SignIn(entityHelper, account.Id!.Value);
        }

        private static bool Fail(SignInModel.ValidationState validation, SignInState state, string error)
        {
            validation.State = state;
            validation.Error = error;
            return false;
        }
    }
}
