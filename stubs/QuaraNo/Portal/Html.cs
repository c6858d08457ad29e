// Stand-in for the maker's framework (QuaraNo.Cms.Html, QuaraNo.Cms.Portal): HTML helpers that write plain
// elements whose id is the property name, and the builder of auto-loading lists.
using System.Collections;
using System.Globalization;
using System.Linq.Expressions;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace QuaraNo.Cms
{
    /// <summary>The scripts a view asks for; the stand-in's layout loads its one script for all of them.</summary>
    public enum eClientScript
    {
        WnCmsExtSerialize,
        DnnExtSubviews,
        CheckboxDropDownList,
        BootstrapTextBoxSelect,
        WillowCmsMediaDefaultForm,
        WillowCmsMediaWizard,
        Form,
        EventInput
    }

    public static class SweetAlertIcon
    {
        public const string None = "";
        public const string Warning = "warning";
        public const string Error = "error";
    }
}

namespace QuaraNo.Cms.Portal.Shared
{
    public static class Portal
    {
        public enum FancyButtonIcon
        {
            Close,
            Okay
        }
    }
}

namespace QuaraNo.Cms.Html
{
    public static class CmsHtmlHelpers
    {
        private static readonly JsonSerializerSettings ScriptSettings = new() { StringEscapeHandling = StringEscapeHandling.EscapeHtml };

        public static IHtmlContent RequiresScript(this IHtmlHelper html, eClientScript script) => HtmlString.Empty;

        public static IHtmlContent CmsTextBox<TModel, TValue>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, object attributes = null)
        {
            var tag = Element(html, "input", expression, attributes);
            tag.TagRenderMode = TagRenderMode.SelfClosing;
            tag.Attributes["type"] = "text";
            tag.Attributes["value"] = Text(Value(html, expression));
            return tag;
        }

        public static IHtmlContent CmsSpan<TModel, TValue>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, object attributes = null)
        {
            var tag = Element(html, "span", expression, attributes);
            tag.InnerHtml.Append(Text(Value(html, expression)) ?? "");
            return tag;
        }

        public static IHtmlContent CmsLabelFor<TModel, TValue>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression)
        {
            var tag = new TagBuilder("label");
            tag.Attributes["for"] = Name(expression);
            tag.InnerHtml.Append(Name(expression));
            return tag;
        }

        /// <summary>A select, with multiple for a list property; the views fill in the options.</summary>
        public static IHtmlContent CmsDropDownList<TModel, TValue>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, object attributes = null)
        {
            var tag = Element(html, "select", expression, attributes);
            if (typeof(TValue) != typeof(string) && typeof(IEnumerable).IsAssignableFrom(typeof(TValue))) tag.Attributes["multiple"] = "multiple";
            return tag;
        }

        public static IHtmlContent CmsUnsortedList<TModel, TValue>(this IHtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression, object attributes = null) where TValue : IEnumerable
        {
            var tag = Element(html, "ul", expression, attributes);
            foreach (var item in (IEnumerable)Value(html, expression) ?? Array.Empty<object>())
            {
                var li = new TagBuilder("li");
                li.InnerHtml.Append(Text(item));
                tag.InnerHtml.AppendHtml(li);
            }
            return tag;
        }

        public static IHtmlContent FancyButton(this IHtmlHelper html, string id, string text, Portal.Shared.Portal.FancyButtonIcon icon, string cssClass = null)
        {
            var tag = new TagBuilder("a");
            tag.Attributes["href"] = "#";
            tag.Attributes["id"] = id;
            tag.AddCssClass($"fancyButton icon-{icon.ToString().ToLowerInvariant()} {cssClass}".Trim());
            tag.InnerHtml.Append(text);
            return tag;
        }

        /// <summary>A selector of the enclosing element: the one whose script holds this unique text.</summary>
        public static IHtmlContent ScriptUID(this IHtmlHelper html, string element) => new HtmlString($"{element}:has(script:contains(uid{Guid.NewGuid():N}))");

        public static IHtmlContent Serialize(this IHtmlHelper html, object value) => new HtmlString(JsonConvert.SerializeObject(value, ScriptSettings));

        public static IHtmlContent ScriptUnknownError(this IHtmlHelper html) => new HtmlString("\"UnknownError\"");

        public static CmsRequestContext RequestContext(this IHtmlHelper html) => html.ViewContext.HttpContext.RequestServices.GetRequiredService<CmsRequestContext>();

        public static AutoLoadMoreBuilder<T> AutoLoadMoreForm<T>(this IHtmlHelper html, Func<object, IHtmlContent> element) => new(element);

        /// <summary>The URL of the controller action that the expression calls.</summary>
        public static string Action<TController>(this IUrlHelper url, Expression<Func<TController, object>> action)
        {
            var body = action.Body is UnaryExpression unary ? unary.Operand : action.Body;
            return url.Action(((MethodCallExpression)body).Method.Name, typeof(TController).Name[..^"Controller".Length]);
        }

        internal static string Script(IHtmlContent content)
        {
            using var writer = new StringWriter();
            content.WriteTo(writer, HtmlEncoder.Default);
            return writer.ToString();
        }

        private static TagBuilder Element<TModel, TValue>(IHtmlHelper<TModel> html, string name, Expression<Func<TModel, TValue>> expression, object attributes)
        {
            var tag = new TagBuilder(name);
            tag.Attributes["id"] = tag.Attributes["name"] = Name(expression);
            foreach (var property in attributes?.GetType().GetProperties() ?? [])
            {
                var key = property.Name.ToLowerInvariant();
                tag.Attributes[key is "class" or "placeholder" ? key : "data-" + key] = Text(property.GetValue(attributes));
            }
            return tag;
        }

        private static string Name<TModel, TValue>(Expression<Func<TModel, TValue>> expression) => ((MemberExpression)expression.Body).Member.Name;

        private static object Value<TModel, TValue>(IHtmlHelper<TModel> html, Expression<Func<TModel, TValue>> expression) =>
            html.ViewData.Model is null ? null : expression.Compile()(html.ViewData.Model);

        private static string Text(object value) => value switch
        {
            DateTime date => date.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture),
            _ => Convert.ToString(value, CultureInfo.InvariantCulture),
        };
    }

    /// <summary>Writes the script that loads a list page by page from an action into an element.</summary>
    public class AutoLoadMoreBuilder<T>(Func<object, IHtmlContent> element)
    {
        private readonly Dictionary<string, object> _options = new() { ["columns"] = new List<object>() };
        private Func<object, IHtmlContent> _onClick;

        public AutoLoadMoreBuilder<T> SetUniqueField<TValue>(Expression<Func<T, TValue>> field)
        {
            _options["unique"] = ((MemberExpression)field.Body).Member.Name;
            return this;
        }

        public AutoLoadMoreBuilder<T> AllowNew(bool allow)
        {
            _options["allowNew"] = allow;
            return this;
        }

        public AutoLoadMoreBuilder<T> Action<TController>(IUrlHelper url, Expression<Func<TController, object>> action)
        {
            _options["url"] = url.Action(action);
            return this;
        }

        public AutoLoadMoreBuilder<T> AddTemplate<TValue>(Expression<Func<T, TValue>> field, string title, float width)
        {
            ((List<object>)_options["columns"]).Add(new { field = ((MemberExpression)field.Body).Member.Name, title, width });
            return this;
        }

        public AutoLoadMoreBuilder<T> OnClick(Func<object, IHtmlContent> handler)
        {
            _onClick = handler;
            return this;
        }

        public IHtmlContent Render() =>
            new HtmlString($"{CmsHtmlHelpers.Script(element(null))}.autoLoadMore({JsonConvert.SerializeObject(_options)}{(_onClick is null ? "" : ", " + CmsHtmlHelpers.Script(_onClick(null)))})");
    }
}
