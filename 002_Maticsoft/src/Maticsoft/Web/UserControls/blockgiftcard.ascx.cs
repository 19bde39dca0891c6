/*
 * Adds no logic of its own; loading simply defers to BaseUserControl.
 */
using System;
using Utils;

namespace Maticsoft.Web.UserControls
{
    public partial class blockgiftcard : BaseUserControl
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
    }
}
