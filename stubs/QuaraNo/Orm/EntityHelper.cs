// Stand-in for the maker's framework (QuaraNo.Orm): entities and the data access helper, on one SQLite connection each.
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using QuaraNo.Common;
using QuaraNo.Orm;

namespace QuaraNo.Orm.Entities
{
    public abstract class EntityBase
    {
        private readonly Dictionary<EntityField, object> _values = [];
        private readonly HashSet<EntityField> _dirty = [];

        protected EntityBase(EntityTable table)
        {
            Table = table;
        }

        [JsonIgnore]
        public EntityTable Table { get; }

        /// <summary>True until the row is read from or written to the database.</summary>
        [JsonIgnore]
        public bool IsNew { get; private set; } = true;

        [JsonIgnore]
        public bool IsDirty => _dirty.Count > 0;

        /// <summary>Setting a different value marks the field dirty.</summary>
        public object this[EntityField field]
        {
            get => _values.GetValueOrDefault(field);
            set
            {
                if (Equals(this[field], value)) return;
                _values[field] = value;
                _dirty.Add(field);
            }
        }

        public T GetValue<T>(EntityField field) => (T)ConvertValue.To(this[field], typeof(T));

        public void SetValue(EntityField field, object value) => this[field] = value;

        public bool Save(EntityHelper entityHelper) => entityHelper.Save(this, _values, _dirty);

        internal void Load(IReadOnlyList<object> row)
        {
            for (var i = 0; i < Table.Fields.Count; i++) _values[Table.Fields[i]] = Table.Fields[i].FromDb(row[i]);
            Stored();
        }

        internal void Stored()
        {
            IsNew = false;
            _dirty.Clear();
        }
    }

    public static class EntityBaseExtensions
    {
        /// <summary>False for null and for an entity that is not stored.</summary>
        public static bool Exists(this EntityBase entity) => entity is { IsNew: false };
    }

    /// <summary>One SQLite connection; a transaction left open is rolled back on dispose.</summary>
    public class EntityHelper : IDisposable
    {
        private readonly SqliteConnection _connection;
        private SqliteTransaction _transaction;

        private EntityHelper()
        {
            _connection = new SqliteConnection(ConnectionString);
            _connection.Open();
        }

        public static string ConnectionString { get; set; }

        public static EntityHelper Create() => new();

        public bool InTransaction => _transaction is not null;

        public EntityHelperTransAction Transaction()
        {
            _transaction = _connection.BeginTransaction();
            return new EntityHelperTransAction(this);
        }

        public void Commit()
        {
            _transaction.Commit();
            _transaction = null;
        }

        public class EntityHelperTransAction(EntityHelper helper)
        {
            public void Commit() => helper.Commit();
        }

        public T FetchEntity<T>(Condition condition) where T : EntityBase, new() => FetchEntity<T>(new Query(new T().Table).AddCondition(condition));

        public T FetchEntity<T>(Query query) where T : EntityBase, new() => Fetch<T>(query, 1).FirstOrDefault();

        public List<T> FetchCollection<T>(Condition condition) where T : EntityBase, new() => Fetch<T>(new Query(new T().Table).AddCondition(condition), null);

        public List<T> FetchListSingleField<T>(iEntityField field, Condition condition) => FetchListSingleField<T>(field, new Query(field.Table).AddCondition(condition));

        public List<T> FetchListSingleField<T>(iEntityField field, Query query)
        {
            var context = new SqlContext();
            return Read(query.Render(context, [field]), context.Parameters).Select(r => (T)ConvertValue.To(r[0], typeof(T))).ToList();
        }

        public List<T> FetchProjection<T>(EntityProjectorMapping<T> mapping, Query query) where T : new() => Fetch(query).Select(r => mapping.Read(r, query.Fields)).ToList();

        internal List<object[]> Fetch(Query query)
        {
            var context = new SqlContext();
            return Read(query.Render(context), context.Parameters);
        }

        public int DeleteEntities<T>(Condition condition) where T : EntityBase, new()
        {
            var context = new SqlContext();
            var where = condition.Render(context);
            return Execute($"DELETE FROM {new T().Table.Name}{(where is null ? "" : " WHERE " + where)}", context.Parameters);
        }

        public bool Delete(EntityBase entity)
        {
            var key = entity.Table.PrimaryKey;
            return Execute($"DELETE FROM {entity.Table.Name} WHERE {key.Name} = $p0", [key.ToDb(entity[key])]) > 0;
        }

        /// <summary>Inserts a new row and fills its key, or updates the dirty fields of a stored one.</summary>
        internal bool Save(EntityBase entity, Dictionary<EntityField, object> values, HashSet<EntityField> dirty)
        {
            var key = entity.Table.PrimaryKey;
            if (entity.IsNew)
            {
                var fields = values.Keys.Where(f => !(f.AutoGenerated && ConvertValue.To<long>(values[f]) == 0)).ToList();
                var names = fields.Count == 0 ? "DEFAULT VALUES" : $"({string.Join(", ", fields.Select(f => f.Name))}) VALUES ({string.Join(", ", fields.Select((_, i) => "$p" + i))})";
                Execute($"INSERT INTO {entity.Table.Name} {names}", fields.Select(f => f.ToDb(values[f])).ToList());
                if (key.AutoGenerated && !fields.Contains(key)) entity[key] = key.FromDb(Read("SELECT last_insert_rowid()", [])[0][0]);
            }
            else if (dirty.Count > 0)
            {
                var fields = dirty.ToList();
                var set = string.Join(", ", fields.Select((f, i) => $"{f.Name} = $p{i}"));
                Execute($"UPDATE {entity.Table.Name} SET {set} WHERE {key.Name} = $p{fields.Count}", fields.Select(f => f.ToDb(values[f])).Append(key.ToDb(values[key])).ToList());
            }
            entity.Stored();
            return true;
        }

        private List<T> Fetch<T>(Query query, int? limit) where T : EntityBase, new()
        {
            var context = new SqlContext();
            var sql = query.Render(context, new T().Table.Fields) + (limit is null ? "" : $" LIMIT {limit}");
            return Read(sql, context.Parameters).Select(r =>
            {
                var entity = new T();
                entity.Load(r);
                return entity;
            }).ToList();
        }

        internal int Execute(string sql, IReadOnlyList<object> parameters)
        {
            using var command = Command(sql, parameters);
            return command.ExecuteNonQuery();
        }

        internal List<object[]> Read(string sql, IReadOnlyList<object> parameters)
        {
            using var command = Command(sql, parameters);
            using var reader = command.ExecuteReader();
            var rows = new List<object[]>();
            while (reader.Read())
            {
                var row = new object[reader.FieldCount];
                reader.GetValues(row);
                rows.Add(row);
            }
            return rows;
        }

        private SqliteCommand Command(string sql, IReadOnlyList<object> parameters)
        {
            var command = _connection.CreateCommand();
            command.Transaction = _transaction;
            command.CommandText = sql;
            for (var i = 0; i < parameters.Count; i++) command.Parameters.AddWithValue("$p" + i, parameters[i] ?? DBNull.Value);
            return command;
        }

        public void Dispose()
        {
            _transaction?.Rollback();
            _connection.Dispose();
        }
    }
}
