/*
 * Lets content elsewhere on a page add scripts and styles to the page's single AssetsManager. It
 * collects assets from its inner markup or from AddScript and AddStyle calls. During load it
 * registers itself with the manager, so the manager includes those assets when it renders.
 */
using System.ComponentModel;
using System.Web.UI;
using AssetsOptimizer.Web.Data;

namespace AssetsOptimizer.Web
{
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class AssetsManagerProxy : Control
    {
        internal AssetsManager AssetsManager
        {
            // Found through Page.Items, so this is null if no manager has initialized on the page,
            // and OnLoad then throws NullReferenceException.
            get { return AssetsOptimizer.Web.AssetsManager.GetCurrent(Page); }
        }

        public virtual void AddScript(string scriptToAdd)
        {
            Scripts.Add(new Script(scriptToAdd));
        }

        public virtual void AddStyle(string styleToAdd)
        {
            Styles.Add(new Style(styleToAdd));
        }

        private ScriptsCollection scripts;
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public virtual ScriptsCollection Scripts
        {
            get { return scripts ?? (scripts = new ScriptsCollection()); }
        }

        private StylesCollection styles;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual StylesCollection Styles
        {
            get { return styles ?? (styles = new StylesCollection()); }
        }

        /// <summary>
        /// As in AssetsManager, inner elements other than Script and Style are ignored.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is Script)
            {
                Scripts.Add((Script)obj);
            }
            else if (obj is Style)
            {
                Styles.Add((Style)obj);
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            AssetsManager.RegisterProxy(this);
        }
    }
}
