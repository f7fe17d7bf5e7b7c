/*
 * User control whose load and pre-render handlers are both empty, so it adds no server-side
 * behaviour.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Configuracoes.Library.UserControls
{
    public class UCCronometroSessao : UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
        }
    }
}
