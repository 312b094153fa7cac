/*
 * Declares the page's server controls as protected fields for its code-behind: the user label, the
 * txtAsk box, the title label, and the content, reference, type and extend boxes. Warning 1591 is
 * silenced around them.
 */
#pragma warning disable 1591

/// <summary>
/// Guestbook_BaikeEdit 的请求类。
/// </summary>
public partial class Guestbook_BaikeEdit {
    
    protected global::System.Web.UI.WebControls.Label user;
    
    protected global::System.Web.UI.WebControls.TextBox txtAsk;
    
    protected global::System.Web.UI.WebControls.Label lblTittle;
    
    protected global::System.Web.UI.WebControls.TextBox code;
    
    protected global::System.Web.UI.WebControls.TextBox txtReference;
    
    protected global::System.Web.UI.WebControls.TextBox txtBtype;
    
    protected global::System.Web.UI.WebControls.TextBox txtExtend;
}

#pragma warning restore 1591
