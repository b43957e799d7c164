// Opens and closes the menu.
function toggleMenu(menu) {
    menu.open = !menu.open;
    return menu;
}
