// Stand-in for the maker's framework (QuaraNo.Cms.Activities): activities stored as JSON under their label.
using System.Reflection;
using Newtonsoft.Json;
using QuaraNo.Cms.Account;
using QuaraNo.Cms.Entities;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Cms.Activities
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityLabelAttribute(string label) : Attribute
    {
        public string Label { get; } = label;
    }

    public abstract class ActivityBase<T> where T : ActivityBase<T>
    {
        internal static string Label => typeof(T).GetCustomAttribute<ActivityLabelAttribute>()!.Label;

        public uint Id { get; set; }
        public int Progress { get; set; }
        public string Error { get; set; }
        public DateTime? DateCreated { get; set; }

        /// <summary>The account the activity is for; the context's account when not set.</summary>
        [JsonIgnore]
        public iAccountModel Account { get; set; }

        public bool Save(CmsRequestContext requestContext)
        {
            using var entityHelper = EntityHelper.Create();
            return Save(entityHelper, requestContext);
        }

        /// <summary>Stores the whole object with its label, progress, error, account and creation date.</summary>
        public bool Save(EntityHelper entityHelper, CmsRequestContext requestContext)
        {
            var entity = Id == 0 ? new ActivityEntity() : entityHelper.FetchEntity<ActivityEntity>(ActivityFields.Id == Id & ActivityFields.Label == Label);
            if (entity is null) return false;
            if (entity.IsNew)
            {
                DateCreated ??= DateTime.Now;
                entity[ActivityFields.Label] = Label;
                entity[ActivityFields.DateCreated] = DateCreated;
            }
            var fkAccount = (Account ?? requestContext?.Account)?.Id;
            if (fkAccount is not null) entity[ActivityFields.FkAccount] = fkAccount;
            entity[ActivityFields.Progress] = Progress;
            entity[ActivityFields.Error] = Error;
            entity[ActivityFields.Data] = JsonConvert.SerializeObject(this);
            entity.Save(entityHelper);
            Id = entity.GetValue<uint>(ActivityFields.Id);
            return true;
        }
    }

    public interface ICmsActivitiesService
    {
        T FetchById<T>(uint id) where T : ActivityBase<T>;
    }

    public class CmsActivitiesService : ICmsActivitiesService
    {
        /// <summary>Null when there is no activity of that id with T's label.</summary>
        public T FetchById<T>(uint id) where T : ActivityBase<T>
        {
            using var entityHelper = EntityHelper.Create();
            var entity = entityHelper.FetchEntity<ActivityEntity>(ActivityFields.Id == id & ActivityFields.Label == ActivityBase<T>.Label);
            if (entity is null) return null;

            var activity = JsonConvert.DeserializeObject<T>(entity.GetValue<string>(ActivityFields.Data))!;
            activity.Id = id;
            activity.Progress = entity.GetValue<int>(ActivityFields.Progress);
            activity.Error = entity.GetValue<string>(ActivityFields.Error);
            activity.DateCreated = entity.GetValue<DateTime?>(ActivityFields.DateCreated);
            return activity;
        }
    }
}
