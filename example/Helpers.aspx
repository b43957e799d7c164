<%@ Page Language="C#" %>
<%@ Import Namespace="AssetsOptimizer" %>
<%
    Assets.Style("site.css");
    Assets.Script("widgets").Sorted(3);
    Assets.Script("forms").In("forms").Sorted(2);
    Assets.Script("libs/menu.js").Sorted(1);
    Assets.Script("app").Sorted(0);
%>
<!DOCTYPE html>
<html>
<head>
    <title>Assets helpers</title>
    <%= Assets.Render() %>
</head>
<body>
    <h1>Assets</h1>
</body>
</html>
