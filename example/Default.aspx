<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head>
    <title>AssetsOptimizer example</title>
    <ao:AssetsManagerProxy runat="server">
        <Scripts>
            <ao:Script Name="widgets" />
        </Scripts>
    </ao:AssetsManagerProxy>
    <ao:AssetsManager runat="server">
        <Styles>
            <ao:Style Name="site.css" />
        </Styles>
        <Scripts>
            <ao:Script Name="jquery" />
            <ao:Script Name="app.js" />
            <ao:Script Name="libs/menu" />
            <ao:Script Name="forms" ComponentName="forms" />
        </Scripts>
    </ao:AssetsManager>
</head>
<body>
    <h1>AssetsManager</h1>
</body>
</html>
