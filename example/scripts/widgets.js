// Counts the widgets on the page.
function countWidgets(widgets) {
    return widgets.length;
}
