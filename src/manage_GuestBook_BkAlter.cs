/*
 * Declares the page's server controls as protected fields of the same partial class, so the
 * code-behind can read and set them. Missing-documentation warnings are switched off for these
 * declarations.
 */
#pragma warning disable 1591

/// <summary>
/// manage_GuestBook_BkAlter 的请求类。
/// </summary>
public partial class manage_GuestBook_BkAlter {
    
    /// <summary>
    /// Shows the logged-in user's name, set only on first load.
    /// </summary>
    protected global::System.Web.UI.WebControls.Label user;
    
    protected global::System.Web.UI.WebControls.TextBox txtAsk;
    
    protected global::System.Web.UI.WebControls.Button btnEnter;
    
    protected global::System.Web.UI.WebControls.Button btnSearch;
    
    protected global::System.Web.UI.WebControls.Label lblTittle;
    
    protected global::System.Web.UI.WebControls.LinkButton lbt_Save;
    
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl EditorHolder;
    
    /// <summary>
    /// Holds the article body: Bind fills it, and btnSubmit_Click copies its Text into the article.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox code;
    
    protected global::System.Web.UI.WebControls.TextBox txtReference;
    
    protected global::System.Web.UI.WebControls.TextBox txtBtype;
    
    protected global::System.Web.UI.WebControls.TextBox txtExtend;
    
    /// <summary>
    /// Its text becomes the edit record's Why field on both submit and save.
    /// </summary>
    protected global::System.Web.UI.WebControls.TextBox txtWhy;
    
    protected global::System.Web.UI.WebControls.TextBox txtSupplyment;
    
    protected global::System.Web.UI.WebControls.Button btnSubmit;
    
    protected global::System.Web.UI.HtmlControls.HtmlForm form1;
}

#pragma warning restore 1591
