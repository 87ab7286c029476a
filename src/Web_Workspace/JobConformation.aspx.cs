/*
 * Builds a candidate registration confirmation page entirely in code, shows the signed-in user's
 * ID and password from session, and accepts a résumé upload. The control tree is created in
 * FrameworkInitialize, so every control exists before Page_Load and before postback click handlers
 * run. Page_Load either redirects visitors who are not signed in or copies session values into the
 * labels. The upload button saves a PDF or DOC under a session-prefixed name and records it in
 * session, and the go-to button copies the label values back into session; each path ends in a
 * redirect.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Net.Mail;
public class Web_Workspace_JobConformation : System.Web.UI.Page
{
    #region "Controls"
    protected HtmlForm Form1;
    protected UserControl Header1;
    protected UserControl Footer1;
    protected System.Web.UI.WebControls.Image Image1;
    protected System.Web.UI.WebControls.Image Image2;
    protected System.Web.UI.WebControls.Image Image3;
    protected System.Web.UI.WebControls.Image Image4;
    protected System.Web.UI.WebControls.Image Image5;
    protected System.Web.UI.WebControls.Image Image6;
    protected System.Web.UI.WebControls.Image Image7;
    protected System.Web.UI.WebControls.Image Image8;
    protected System.Web.UI.WebControls.Image Image9;
    protected System.Web.UI.WebControls.Image Image10;
    protected Label Label1;
    protected Label lblID;
    protected Label lbluid;
    protected Label lblPassword;
    protected Label lblpass;
    protected FileUpload FileUpload1;
    protected ImageButton ImageButton2;
    protected ImageButton ImageButton;
    #endregion
    #region "PageLayout"
    /// <summary>
    /// Runs before view state and postback data are processed, so the code-built controls and their
    /// fixed IDs are in place early enough to receive posted values and raise their Click events on
    /// each request.
    /// </summary>
    protected override void FrameworkInitialize()
    {
        base.FrameworkInitialize();
        BuildLayout();
    }

    /// <summary>
    /// The order of the Controls.Add calls is the rendered markup order. Literal controls supply
    /// the doctype, opening html and body tags and the closing tags around the head and form, so
    /// moving a call breaks the document structure.
    /// </summary>
    private void BuildLayout()
    {
        Controls.Add(new LiteralControl("\r\n<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"https://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">\r\n<html xmlns=\"http://www.w3.org/1999/xhtml\" >\r\n"));

        HtmlHead head = new HtmlHead("head");
        HtmlTitle title = new HtmlTitle();
        title.Controls.Add(new LiteralControl("||---Candidate Registration Confirmation---||"));
        head.Controls.Add(title);
        AddStyleSheet(head, "style/style.css");
        AddStyleSheet(head, "style/style1.css");
        AddStyleSheet(head, "style/style2.css");
        AddStyleSheet(head, "style/heading.css");
        HtmlLink icon = new HtmlLink();
        icon.Attributes["rel"] = "shortcut icon";
        icon.Href = "image/OnlineJob.ico";
        head.Controls.Add(icon);
        // The script tag is written as raw literal text between the link controls, so it renders
        // at this point inside the head.
        head.Controls.Add(new LiteralControl("\r\n    <script language=\"javascript\" src=\"jsclass/JobUpload.js\" type=\"text/javascript\"></script>\r\n    "));
        AddStyleSheet(head, "style/Glossy Accordion Menu.css");
        AddStyleSheet(head, "style/Glossy Accordion Menu.css");
        AddStyleSheet(head, "style/Glossy Accordion Menu.css");
        Controls.Add(head);

        Controls.Add(new LiteralControl("\r\n<body style=\"margin-top:0; margin-bottom:0;\">\r\n"));

        Form1 = new HtmlForm();
        Form1.ID = "Form1";

        // Header and footer are user controls loaded by virtual path. Page_Load later looks up a
        // button inside Header1 by ID.
        Header1 = (UserControl)LoadControl("~/control/Header.ascx");
        Header1.ID = "Header1";
        Form1.Controls.Add(Header1);

        // Images 5, 7 and 9 use the cross image and the rest use the tick image. Their sources are
        // fixed here and never changed afterwards.
        Image1 = CreateMark("Image1", "~/image/tick.JPG");
        Form1.Controls.Add(Image1);
        Image2 = CreateMark("Image2", "~/image/tick.JPG");
        Form1.Controls.Add(Image2);
        Image3 = CreateMark("Image3", "~/image/tick.JPG");
        Form1.Controls.Add(Image3);
        Image4 = CreateMark("Image4", "~/image/tick.JPG");
        Form1.Controls.Add(Image4);
        Image5 = CreateMark("Image5", "~/image/cross.JPG");
        Form1.Controls.Add(Image5);
        Image6 = CreateMark("Image6", "~/image/tick.JPG");
        Form1.Controls.Add(Image6);
        Image7 = CreateMark("Image7", "~/image/cross.JPG");
        Form1.Controls.Add(Image7);
        Image8 = CreateMark("Image8", "~/image/tick.JPG");
        Form1.Controls.Add(Image8);
        Image9 = CreateMark("Image9", "~/image/cross.JPG");
        Form1.Controls.Add(Image9);
        Image10 = CreateMark("Image10", "~/image/tick.JPG");
        Form1.Controls.Add(Image10);

        Label1 = new Label();
        Label1.ID = "Label1";
        Label1.Height = Unit.Pixel(16);
        Label1.ForeColor = System.Drawing.Color.FromArgb(0, 0, 153);
        Label1.Attributes["style"] = "position: static";
        Label1.CssClass = "fieldname";
        Label1.Font.Bold = true;
        Label1.Font.Size = new FontUnit(Unit.Point(10));
        Form1.Controls.Add(Label1);

        lblID = new Label();
        lblID.ID = "lblID";
        lblID.Text = "ID:";
        Form1.Controls.Add(lblID);

        // The text for lbluid and lblpass is filled from session in Page_Load and read back in
        // ImageButton_Click.
        lbluid = new Label();
        lbluid.ID = "lbluid";
        lbluid.CssClass = "red_text";
        lbluid.Font.Bold = false;
        Form1.Controls.Add(lbluid);

        lblPassword = new Label();
        lblPassword.ID = "lblPassword";
        lblPassword.CssClass = "fieldname";
        lblPassword.ForeColor = System.Drawing.Color.Black;
        lblPassword.Text = "Password";
        Form1.Controls.Add(lblPassword);

        lblpass = new Label();
        lblpass.ID = "lblpass";
        lblpass.CssClass = "red_text";
        lblpass.Font.Bold = false;
        Form1.Controls.Add(lblpass);

        FileUpload1 = new FileUpload();
        FileUpload1.ID = "FileUpload1";
        FileUpload1.Height = Unit.Pixel(19);
        FileUpload1.Attributes["type"] = "file";
        FileUpload1.Width = Unit.Pixel(272);
        FileUpload1.CssClass = "Form_fields";
        Form1.Controls.Add(FileUpload1);

        ImageButton2 = new ImageButton();
        ImageButton2.ID = "ImageButton2";
        ImageButton2.ImageAlign = ImageAlign.AbsMiddle;
        ImageButton2.ImageUrl = "~/Button/Button/new_btn_Upload.gif";
        // The handlers are attached while the tree is built, so a postback from either button
        // reaches its method after Page_Load.
        ImageButton2.Click += new ImageClickEventHandler(ImageButton2_Click);
        Form1.Controls.Add(ImageButton2);

        ImageButton = new ImageButton();
        ImageButton.ID = "ImageButton";
        ImageButton.ImageAlign = ImageAlign.AbsMiddle;
        ImageButton.ImageUrl = "~/Button/Button/btn_GO_TO.gif";
        ImageButton.Click += new ImageClickEventHandler(ImageButton_Click);
        Form1.Controls.Add(ImageButton);

        Footer1 = (UserControl)LoadControl("~/control/Footer.ascx");
        Footer1.ID = "Footer1";
        Form1.Controls.Add(Footer1);

        Controls.Add(Form1);
        Controls.Add(new LiteralControl("\r\n\t</body>\r\n</html>\r\n"));
    }

    private static void AddStyleSheet(HtmlHead head, string href)
    {
        HtmlLink link = new HtmlLink();
        link.Href = href;
        link.Attributes["type"] = "text/css";
        link.Attributes["rel"] = "stylesheet";
        head.Controls.Add(link);
    }

    /// <summary>
    /// Every mark is a fixed 20 by 20 pixel image. Only the ID and image URL differ between calls.
    /// </summary>
    private static System.Web.UI.WebControls.Image CreateMark(string id, string imageUrl)
    {
        System.Web.UI.WebControls.Image image = new System.Web.UI.WebControls.Image();
        image.ID = id;
        image.Height = Unit.Pixel(20);
        image.ImageUrl = imageUrl;
        image.Width = Unit.Pixel(20);
        return image;
    }
    #endregion
    #region "PageLoadEvent"
    protected void Page_Load(object sender, EventArgs e)
    {
        Button SignInButton = (Button)Header1.FindControl("SignInButton");
        // All three conditions must hold before the redirect: no "Uid" in session, a visible
        // sign-in button in the header, and an empty ID label. If any one fails, the page
        // continues and fills the labels.
        if (Session["Uid"] == null && SignInButton.Visible == true && lbluid.Text == "")
        {
            // Response.Redirect with one argument ends the response, so the label assignments
            // below do not run for a visitor who is sent away.
            Response.Redirect("ErrorPage/Error.aspx?ErrorPage=YourNotLogIn");
        }
        // Convert.ToString turns a missing session entry into an empty string, which
        // ImageButton_Click treats as no ID or password.
        lbluid.Text = Convert.ToString(Session["uid"]);
        lblpass.Text = Convert.ToString(Session["pass"]);
    }
    #endregion
    #region "FileUploadEvent"
    protected void ImageButton2_Click(object sender, EventArgs e)
    {
        if (FileUpload1.HasFile)
        {
            // ToLower makes the extension check case-insensitive, so "CV.PDF" is accepted. A
            // ".docx" name fails both checks because it does not end in ".doc", and it falls
            // through to the upload error.
            if (FileUpload1.FileName.ToLower().EndsWith(".pdf"))
            {
                // 2097152 is 2 × 1024 × 1024 bytes. The comparison is strict, so a file of exactly
                // 2,097,152 bytes is rejected with the upload error.
                if (FileUpload1.PostedFile.ContentLength < 2097152)
                {
                    // The session ID is prefixed straight onto the client file name, so session
                    // "abc" uploading "cv.pdf" gives "jobfileupload/abccv.pdf". Two uploads of the
                    // same name in one session map to the same path.
                    string path = "jobfileupload/" + Session.SessionID + FileUpload1.FileName;
                    FileUpload1.PostedFile.SaveAs(Server.MapPath(path));
                    // PostedFile.FileName is the name as the client sent it, and some browsers
                    // include a full path. FileUpload1.FileName, used for the saved path, is only
                    // the file-name part.
                    Session["Resume"] = FileUpload1.PostedFile.FileName;

                    // Stores a URL built from the same session-prefixed name, for the thanks page
                    // the code redirects to next.
                    Session["Path"] = "http://www.jobportal.example/resumeupload/" + Session.SessionID + FileUpload1.FileName;                    
                    Response.Redirect("jobconformationthanks.aspx");
                }
                else
                {
                    Response.Redirect("ErrorPage/Error.aspx?ErrorPage=upload");
                }
            }
            else if (FileUpload1.FileName.ToLower().EndsWith(".doc"))
            {
                // The DOC branch repeats the PDF steps exactly, so any change to the size limit,
                // saved path or session keys has to be made in both branches.
                if (FileUpload1.PostedFile.ContentLength < 2097152)
                {
                    string path = "jobfileupload/" + Session.SessionID + FileUpload1.FileName;
                    FileUpload1.PostedFile.SaveAs(Server.MapPath(path));
                    Session["Resume"] = FileUpload1.PostedFile.FileName;
                    Session["Path"] = "http://www.jobportal.example/resumeupload/" + Session.SessionID + FileUpload1.FileName;
                    Response.Redirect("jobconformationthanks.aspx");
                }
                else
                {
                    Response.Redirect("ErrorPage/Error.aspx?ErrorPage=upload");
                }

            }
            else
            {
                Response.Redirect("ErrorPage/Error.aspx?ErrorPage=upload");
            }
        }
        else
        {
            // A postback with no file selected gets its own error code, "Nofile". Type and size
            // failures share "upload".
            Response.Redirect("ErrorPage/Error.aspx?ErrorPage=Nofile");
        }
    }
    #endregion
    #region "ViewResumePanel"
    protected void ImageButton_Click(object sender, ImageClickEventArgs e)
    {
        // Both labels must be non-empty. They are empty when the session lacked "uid" or "pass" on
        // Page_Load, and then the visitor goes to the "nouid" error page.
        if (lbluid.Text != "" && lblpass.Text != "")
        {


            // The values are stored under "UID" and "password", which are different keys from the
            // "pass" key that Page_Load reads.
            Session["UID"] = lbluid.Text;
            Session["password"] = lblpass.Text;
            Response.Write(Session["UID"]);

            Response.Redirect("jobconformationthanks.aspx");
        }
        else
        {
            Response.Redirect("ErrorPage/Error.aspx?ErrorPage=nouid");
        }
    }
    #endregion
}
