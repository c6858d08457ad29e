// Stand-in for the maker's portal script: only the jQuery members and app calls that the views use,
// in their plainest working form.
"use strict";
(function ($) {
    function post(url, data) {
        return $.ajax({ url: url, type: "POST", contentType: "application/json", data: JSON.stringify(data), dataType: "json" });
    }

    // The data of a form with the values of its inputs laid over it.
    function values($form) {
        var result = $.extend({}, $form.dataSource());
        $form.find("input[id], select[id], textarea[id], .source-toggles[id]").each(function () {
            var value = $(this).elementValue();
            result[this.id] = Array.isArray(value) ? value.filter(function (v) { return v !== ""; }) : value;
        });
        return result;
    }

    // The element's data: what was set with dataSource(data), else the JSON of the closest
    // data-source attribute. Setting keeps the same object, so scripts that hold it see the new data.
    $.fn.dataSource = function (data) {
        var source = this.data("source");
        if (!source) {
            var text = this.closest("[data-source]").attr("data-source");
            this.data("source", source = text ? JSON.parse(text) : {});
        }
        if (!arguments.length) return source;
        Object.keys(source).forEach(function (key) { delete source[key]; });
        $.extend(source, data);
        this.find("[id]").each(function () {
            var value = source[this.id];
            if (value === undefined || $(this).is("select, ul")) return;
            if ($(this).is("input, textarea")) $(this).val(value);
            else $(this).text(value === null ? "" : value);
        });
        return this;
    };

    $.fn.formData = function (data) {
        if (!arguments.length) return this.data("formData") || {};
        return this.data("formData", data);
    };

    $.fn.elementValue = function () {
        if (this.is("input, select, textarea")) return this.val();
        if (this.is(".source-toggles")) return this.find("[data-toggle]").hasClass("active");
        return this.text();
    };

    // ajax posts the form's values (or options.data) as JSON and calls onSucces or onError; without
    // onError an answer's Redirect is followed, else its Error is shown in the form.
    $.fn.formHandler = function (options) {
        var $form = this, handler = this.data("formHandler");
        if (!handler) {
            this.data("formHandler", handler = { options: {} });
            handler.ajax = function (o) {
                $form.find(".errorMsg").text("");
                return post(o.url, o.data !== undefined ? o.data : values($form)).then(
                    function (response) { return { response: response }; },
                    function (xhr) { return $.Deferred().resolve({ response: xhr.responseJSON || { Succes: false, Error: xhr.statusText } }); }
                ).then(function (request) {
                    var response = request.response;
                    if (response.Succes === true) { if (o.onSucces) o.onSucces(response); }
                    else if (o.onError) o.onError(response);
                    else if (response.Redirect) document.location = response.Redirect;
                    else $form.find(".errorMsg").text(response.Error || "UnknownError");
                    return request;
                });
            };
        }
        if (options) $.extend(handler.options, options);
        return handler;
    };

    $.fn.setClick = function (options, handler) {
        handler = handler || options;
        return this.on("click", function (event) {
            event.preventDefault();
            return handler.call(this, event);
        });
    };

    // Renders the values of the form's data under the list's id, each through the templates.
    $.fn.itemList = function (options) {
        return this.each(function () {
            var $list = $(this).empty();
            ($list.closest("form").dataSource()[this.id] || []).forEach(function (value) {
                var $li = $("<li/>").appendTo($list);
                options.template.forEach(function (template) { $li.append(template(value)); });
            });
        });
    };

    // A plain multiple select; it takes the value that the form's data holds for it.
    $.fn.checkboxDropDownList = function () {
        return this.each(function () {
            var value = $(this).closest("form").dataSource()[this.id];
            if (value !== undefined && value !== null) $(this).val(Array.isArray(value) ? value.map(String) : String(value));
        });
    };

    $.fn.buttonToggles = function () {
        return this.on("click", "[data-toggle]", function (event) {
            event.preventDefault();
            $(this).toggleClass("active").closest(".source-toggles").trigger("change");
        });
    };

    // Loads the list's pages from options.url, with the filter that autoLoadMoreFilter set.
    $.fn.autoLoadMore = function (options, onClick) {
        var $list = this, page = 0, latest = 0;
        function load() {
            var filter = ($list.data("filter") || function () { return {}; })(), current = latest;
            post(options.url, $.extend({ Page: page, PageSize: 25 }, filter)).done(function (response) {
                if (current !== latest) return; // a later reload replaced this load
                $list.children("li.more").remove();
                (response.Data || []).forEach(function (row) {
                    var $li = $("<li/>").data("source", row).appendTo($list);
                    options.columns.forEach(function (column) {
                        $("<span/>").css({ display: "inline-block", width: column.width + "%" }).text(row[column.field] === null ? "" : row[column.field]).appendTo($li);
                    });
                    if (onClick) $li.on("click", function (event) { onClick(event, $li); });
                });
                if (response.More) $("<li class='more'/>").text("More").appendTo($list).on("click", function () { page++; load(); });
            });
        }
        this.on("reload", function (event) {
            event.stopPropagation();
            page = 0;
            latest++;
            $list.empty();
            load();
        });
        return this.trigger("reload");
    };

    $.fn.autoLoadMoreFilter = function (options) {
        var $form = this;
        options.element.data("filter", function () { return { Filter: values($form) }; });
        this.on("search", function () { options.element.trigger("reload"); });
        if (options.searchButton) options.searchButton.setClick(function () { $form.trigger("search"); });
        return this;
    };

    Object.defineProperty(Array.prototype, "asOptions", {
        value: function (o) {
            return this.map(function (item) { return $("<option/>").val(item[o.value]).text(item[o.text]); });
        }
    });

    window.app = {
        alertBox: function (options, onConfirm) {
            if (typeof options === "string") window.alert(options + ": " + onConfirm);
            else if (window.confirm(options.title + " " + options.text)) onConfirm();
        },
        toast: function (text) {
            $("<div class='toast'/>").text(text).appendTo("body").delay(2000).fadeOut();
        }
    };
})(jQuery);
