// Checks that a field is filled.
function isFilled(field) {
    return field.value.length > 0;
}
