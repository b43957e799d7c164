// Greets the visitor once the page has loaded.
function greet(name) {
    var message = "Hello, " + name;
    return message;
}
