// Stand-in for the maker's framework (QuaraNo.Orm): projections of query rows onto models, folding joined rows.
using System.Collections;
using System.Linq.Expressions;
using System.Reflection;
using QuaraNo.Common;
using QuaraNo.Orm;

namespace QuaraNo.Orm.Entities
{
    /// <summary>Maps model properties to the fields a query selects.</summary>
    public class EntityProjectorMapping<T> where T : new()
    {
        internal readonly List<(PropertyInfo Property, iEntityField Field)> Columns = [];

        public EntityProjectorMapping<T> Add<TValue>(Expression<Func<T, TValue>> property, iEntityField field)
        {
            Columns.Add((Property(property), field));
            return this;
        }

        public virtual List<iEntityField> Fields() => Columns.Select(c => c.Field).ToList();

        internal T Read(object[] row, List<iEntityField> fields)
        {
            var model = new T();
            foreach (var (property, field) in Columns) property.SetValue(model, ConvertValue.To(row[fields.IndexOf(field)], property.PropertyType));
            return model;
        }

        protected static PropertyInfo Property<TValue>(Expression<Func<T, TValue>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return (PropertyInfo)((MemberExpression)body).Member;
        }
    }

    public static class EntityProjector
    {
        public static EntityProjector<T> CreateFromModel<T>() where T : new() => EntityProjector<T>.CreateFromModel();
    }

    /// <summary>
    /// A projection with a key: rows with the same key fold into one model, list columns collect
    /// their distinct values and lists of models fold the joined rows again by their own key.
    /// </summary>
    public class EntityProjector<T> : EntityProjectorMapping<T>, IEntityProjector where T : new()
    {
        private (PropertyInfo Property, iEntityField Field)? _key;
        private readonly List<(PropertyInfo Property, iEntityField Field)> _lists = [];
        private readonly List<(PropertyInfo Property, IEntityProjector Projector)> _children = [];

        /// <summary>Reads the field attributes of T: the key, columns, lists of values and lists of models.</summary>
        public static EntityProjector<T> CreateFromModel()
        {
            var projector = new EntityProjector<T>();
            foreach (var property in typeof(T).GetProperties())
            {
                var field = property.GetCustomAttribute<EntityFieldReferenceAttribute>()?.Field;
                var projectorAttribute = property.GetCustomAttribute<EntityProjectorAttribute>();
                var item = property.PropertyType.IsGenericType && property.PropertyType.GetGenericTypeDefinition() == typeof(List<>) ? property.PropertyType.GetGenericArguments()[0] : null;
                if (field is not null && projectorAttribute?.Key == true) projector._key = (property, field);
                else if (field is not null && item is not null) projector._lists.Add((property, field));
                else if (field is not null) projector.Columns.Add((property, field));
                else if (projectorAttribute is not null && item is not null)
                {
                    var child = (IEntityProjector)typeof(EntityProjector<>).MakeGenericType(item).GetMethod(nameof(CreateFromModel))!.Invoke(null, null)!;
                    projector._children.Add((property, child));
                }
            }
            return projector;
        }

        public EntityProjector<T> SetUnique<TValue>(Expression<Func<T, TValue>> property, iEntityField field)
        {
            _key = (Property(property), field);
            return this;
        }

        public new EntityProjector<T> Add<TValue>(Expression<Func<T, TValue>> property, iEntityField field)
        {
            base.Add(property, field);
            return this;
        }

        public override List<iEntityField> Fields() => ((IEntityProjector)this).AllFields().Distinct().ToList();

        IEnumerable<iEntityField> IEntityProjector.AllFields()
        {
            var own = Columns.Concat(_lists).Select(c => c.Field);
            if (_key is not null) own = own.Prepend(_key.Value.Field);
            return own.Concat(_children.SelectMany(c => c.Projector.AllFields()));
        }

        /// <summary>Runs the query, selecting the projector's fields when it selects none.</summary>
        public List<T> Merge(EntityHelper entityHelper, Query query)
        {
            if (query.Fields.Count == 0) query.AddField(Fields());
            return Fold(entityHelper.Fetch(query), query.Fields).Cast<T>().ToList();
        }

        public IList Fold(IEnumerable<object[]> rows, List<iEntityField> fields)
        {
            var result = new List<T>();
            var byKey = new Dictionary<object, (T Model, List<object[]> Rows)>();
            foreach (var row in rows)
            {
                object key = null;
                if (_key is not null)
                {
                    key = row[fields.IndexOf(_key.Value.Field)];
                    if (key is null or DBNull) continue;
                }
                if (key is null || !byKey.TryGetValue(key, out var entry))
                {
                    entry = (Read(row, fields), []);
                    if (_key is not null)
                    {
                        _key.Value.Property.SetValue(entry.Model, ConvertValue.To(key, _key.Value.Property.PropertyType));
                        byKey[key] = entry;
                    }
                    foreach (var (property, _) in _lists) property.SetValue(entry.Model, Activator.CreateInstance(property.PropertyType));
                    result.Add(entry.Model);
                }
                foreach (var (property, field) in _lists)
                {
                    var list = (IList)property.GetValue(entry.Model)!;
                    var value = row[fields.IndexOf(field)];
                    if (value is null or DBNull) continue;
                    var item = ConvertValue.To(value, property.PropertyType.GetGenericArguments()[0]);
                    if (!list.Contains(item)) list.Add(item);
                }
                entry.Rows.Add(row);
            }
            foreach (var (model, modelRows) in _key is null ? result.Select(m => (m, new List<object[]>())) : byKey.Values)
            {
                foreach (var (property, child) in _children) property.SetValue(model, child.Fold(modelRows, fields));
            }
            return result;
        }
    }

    internal interface IEntityProjector
    {
        IEnumerable<iEntityField> AllFields();
        IList Fold(IEnumerable<object[]> rows, List<iEntityField> fields);
    }
}
