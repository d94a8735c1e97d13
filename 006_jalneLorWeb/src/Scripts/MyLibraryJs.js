// The pages' client part: the pop-up window (an iframe over the page) and the pager.
var MyLibraryJs = {
    JqPluginExt: {
        fnKendoWindowOpen: function (url) {
            var frame = document.createElement("iframe");
            frame.id = "kendoWindow";
            frame.src = url;
            frame.style.cssText = "position:fixed;top:10%;left:10%;width:80%;height:80%;background:#fff";
            document.body.appendChild(frame);
            return false;
        },
        fnKendoWindowClose: function () {
            var frame = document.getElementById("kendoWindow");
            if (frame) frame.parentNode.removeChild(frame);
        },
        // Draws page links from the div's PageIndex, PageSize and ItemsCount attributes.
        fnPagination: function (div) {
            var pageIndex = +div.getAttribute("PageIndex"), pages = Math.ceil(div.getAttribute("ItemsCount") / div.getAttribute("PageSize"));
            for (var i = 0; i < pages; i++) {
                var link = document.createElement(i === pageIndex ? "b" : "a");
                if (i !== pageIndex) link.href = "?pageIndex=" + i;
                link.textContent = (i + 1) + " ";
                div.appendChild(link);
            }
        }
    }
};
