// Stand-in for the maker's framework (QuaraNo.Orm): conditions and queries rendered as parameterised SQLite SQL.
using System.Collections;
using QuaraNo.Orm.Entities;

namespace QuaraNo.Orm
{
    /// <summary>None is a plain (inner) join.</summary>
    public enum JoinType
    {
        None,
        InnerJoin,
        LeftJoin
    }

    public interface iPagerModel
    {
        int? Page { get; set; }
        int? PageSize { get; set; }
    }

    internal class SqlContext
    {
        public readonly List<object> Parameters = [];

        public string Add(object value)
        {
            Parameters.Add(value);
            return "$p" + (Parameters.Count - 1);
        }
    }

    public class Condition
    {
        private readonly Func<SqlContext, string> _render;

        internal Condition(Func<SqlContext, string> render)
        {
            _render = render;
        }

        /// <summary>Null when the condition holds nothing, such as an empty collection.</summary>
        internal virtual string Render(SqlContext context) => _render(context);

        public static Condition operator &(Condition left, Condition right) => Combine(left, right, "AND");
        public static Condition operator |(Condition left, Condition right) => Combine(left, right, "OR");

        private static Condition Combine(Condition left, Condition right, string op) => new(context =>
        {
            var parts = new[] { left.Render(context), right.Render(context) }.Where(p => p is not null).ToList();
            return parts.Count == 0 ? null : "(" + string.Join($" {op} ", parts) + ")";
        });

        /// <summary>
        /// A value is compared as a parameter, a field as a column, null as IS (NOT) NULL and a list
        /// as (NOT) IN. IS NOT stands for != so that null columns count as different.
        /// </summary>
        internal static Condition Compare(iEntityField field, string op, object value) => new(context =>
        {
            switch (value)
            {
                case iEntityField other:
                    return $"{field.Sql} {op} {other.Sql}";
                case null:
                    return op == "=" ? $"{field.Sql} IS NULL" : op == "IS NOT" ? $"{field.Sql} IS NOT NULL" : "0";
                case IEnumerable list when value is not string:
                    var items = string.Join(", ", list.Cast<object>().Select(v => context.Add(field.ToDb(v))));
                    return $"{field.Sql} {(op == "=" ? "IN" : "NOT IN")} ({items})";
                default:
                    return $"{field.Sql} {op} {context.Add(field.ToDb(value))}";
            }
        });
    }

    public class ConditionCollection : Condition
    {
        private readonly List<Condition> _or = [];

        public ConditionCollection() : base(null)
        {
        }

        public ConditionCollection AddWithOr(Condition condition)
        {
            _or.Add(condition);
            return this;
        }

        internal override string Render(SqlContext context)
        {
            var parts = _or.Select(c => c.Render(context)).Where(p => p is not null).ToList();
            return parts.Count == 0 ? null : "(" + string.Join(" OR ", parts) + ")";
        }
    }

    public class Query
    {
        private readonly List<(string Table, EntityTable Entity, string Sql, Query Sub, iEntityField Outer, iEntityField Inner, JoinType Type, Condition Extra)> _joins = [];
        private readonly List<Condition> _conditions = [];
        private readonly List<iEntityField> _groups = [];
        private readonly List<iEntityField> _orders = [];
        private int? _limit;
        private int? _offset;

        public Query()
        {
        }

        public Query(EntityTable table)
        {
            SetTable(table);
        }

        public EntityTable Table { get; private set; }
        internal List<iEntityField> Fields { get; } = [];

        public Query SetTable(EntityTable table)
        {
            Table = table;
            return this;
        }

        /// <summary>Joins the side of the relation that the query does not hold yet.</summary>
        public Query AddJoin(EntityRelation relation, JoinType type = JoinType.None, Condition extra = null)
        {
            var tables = _joins.Select(j => j.Entity).Prepend(Table).ToList();
            var join = !tables.Contains(relation.To.Table) ? relation.To.Table : !tables.Contains(relation.From.Table) ? relation.From.Table : throw new InvalidOperationException("Both tables of the relation are in the query");
            _joins.Add((join.Name, join, $"{relation.From.Sql} = {relation.To.Sql}", null, null, null, type, extra));
            return this;
        }

        /// <summary>Joins a sub query on a field of this query and a field the sub query selects.</summary>
        public Query AddJoin(Query query, iEntityField field, iEntityField queryField)
        {
            var alias = "sq" + _joins.Count;
            _joins.Add((alias, null, $"{field.Sql} = {alias}.{queryField.Name}", query, field, queryField, JoinType.None, null));
            return this;
        }

        public Query AddCondition(Condition condition)
        {
            _conditions.Add(condition);
            return this;
        }

        public Query AddGroup(iEntityField field)
        {
            _groups.Add(field);
            return this;
        }

        public Query AddGroup(EntityTable table) => AddGroup(table.PrimaryKey);

        public Query AddOrder(iEntityField field)
        {
            _orders.Add(field);
            return this;
        }

        public Query AddField(iEntityField field)
        {
            Fields.Add(field);
            return this;
        }

        public Query AddField(IEnumerable<iEntityField> fields)
        {
            Fields.AddRange(fields);
            return this;
        }

        /// <summary>Selects the projector's fields and groups by those that are not aggregated.</summary>
        public Query AddGroupingAndFields<T>(EntityProjector<T> projector) where T : new()
        {
            foreach (var field in projector.Fields())
            {
                AddField(field);
                if (!field.IsAggregate) AddGroup(field);
            }
            return this;
        }

        public Query UsePager(iPagerModel pager)
        {
            if (pager is not null)
            {
                _limit = pager.PageSize ?? 25;
                _offset = (pager.Page ?? 0) * _limit;
            }
            return this;
        }

        internal string Render(SqlContext context, IEnumerable<iEntityField> fields = null)
        {
            var select = (fields ?? Fields).ToList();
            var sql = $"SELECT {(select.Count == 0 ? "*" : string.Join(", ", select.Select(f => f.Sql)))} FROM {Table.Name}";
            foreach (var join in _joins)
            {
                var type = join.Type == JoinType.LeftJoin ? "LEFT JOIN" : "JOIN";
                var source = join.Sub is null ? join.Table : $"({join.Sub.Render(context)}) AS {join.Table}";
                var extra = join.Extra?.Render(context);
                sql += $" {type} {source} ON {join.Sql}{(extra is null ? "" : " AND " + extra)}";
            }
            var where = _conditions.Select(c => c.Render(context)).Where(c => c is not null).ToList();
            if (where.Count > 0) sql += " WHERE " + string.Join(" AND ", where);
            if (_groups.Count > 0) sql += " GROUP BY " + string.Join(", ", _groups.Select(f => f.Sql).Distinct());
            if (_orders.Count > 0) sql += " ORDER BY " + string.Join(", ", _orders.Select(f => f.Sql));
            if (_limit is not null) sql += $" LIMIT {context.Add(_limit)} OFFSET {context.Add(_offset)}";
            return sql;
        }
    }
}
