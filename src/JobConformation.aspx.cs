/*
 * Shows the credentials held in session after registration, lets the user attach one CV file, and
 * signs the user in with those same credentials. Page_Load copies Session "uid" and "pass" into
 * lbluid and lblpass on every request, and both click handlers read those labels rather than the
 * session. The upload handler checks JobMaster.candidatecv and saves the file under the CV folder
 * only while that column still holds "No CV Uploaded", then writes the relative path back. The
 * sign-in handler checks the JobLogin row, updates its login count and last-login time on a second
 * connection, and redirects to SeekerAccount.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;


public partial class JobConformation : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Page_Load also runs on postbacks, before either click handler, so Label1 is reset here
        // and then overwritten by the handler's own message.
        Label1.Text = "Registration Successfull";
        lbluid.Text = Convert.ToString(Session["uid"]);
        lblpass.Text = Convert.ToString(Session["pass"]);
    }
    protected void ImageButton2_Click(object sender, ImageClickEventArgs e)
    {
        // An empty posted file name means no file was chosen, and the else branch asks the user to
        // browse first.
        if (FileUpload1.PostedFile.FileName != "")
        {
            // The extension is lower-cased before the check, so "CV.PDF" gives ".pdf" and passes,
            // while ".docx" is rejected.
            String extension = System.IO.Path.GetExtension(FileUpload1.FileName).ToLower();
            if (extension != ".pdf" && extension != ".doc")
            {
                Label1.Text = "Please Upload Your CV As A .pdf Or .doc File";
                return;
            }
            try
            {
                String sqlConn = NORROZA.GlobalConnection.common();
                SqlConnection Conn = new SqlConnection(sqlConn);
                try
                {
                    Conn.Open();
                    String sql1 = "select candidatecv from JobMaster where ID=@ID";
                    SqlCommand cmd1 = new SqlCommand(sql1, Conn);
                    cmd1.Parameters.Add("@ID", SqlDbType.VarChar, 50).Value = lbluid.Text;
                    // With no matching row, ExecuteScalar returns null and the cast keeps it null,
                    // so the comparison fails and the user gets the "already uploaded" message.
                    String oldcv = (String)cmd1.ExecuteScalar();
                    if (oldcv == "No CV Uploaded")
                    {
                        String CandidateCV = "";
                        if (FileUpload1.HasFile)
                        {
                            String uploadedfilename = FileUpload1.FileName;
                            // The saved name is the user ID followed by the uploaded file name.
                            // For example, ID 7 and "cv.pdf" give "7cv.pdf" inside the mapped CV
                            // folder.
                            String fileName = Server.MapPath("CV\\") + lbluid.Text;
                            fileName += uploadedfilename;
                            FileUpload1.SaveAs(fileName);
                            // Only this relative path is stored in the column and the session, not
                            // the absolute path from MapPath.
                            CandidateCV = "CV\\" + lbluid.Text + uploadedfilename;
                            Session["cvpath"] = CandidateCV;
                            Label1.Text = "Your File Was Uploaded As " + uploadedfilename;
                        }
                        else
                        {
                            Label1.Text = "You did not specify a file to upload.";
                        }
                        // The update also runs when HasFile was false, and then it writes an empty
                        // CandidateCV. Its result message replaces any message set above.
                        String sql="update JobMaster set candidatecv=@candidatecv where ID=@ID";
                        SqlCommand cmd=new SqlCommand(sql,Conn);
                        SqlParameter param1 = new SqlParameter("@ID", SqlDbType.VarChar, 50);
                        param1.Value = lbluid.Text;
                        cmd.Parameters.Add(param1);
                        SqlParameter param2 = new SqlParameter("@candidatecv", SqlDbType.VarChar, 500);
                        param2.Value = CandidateCV;
                        cmd.Parameters.Add(param2);
                        int qrycv=cmd.ExecuteNonQuery();
                        // Exactly one affected row counts as success. Zero means no JobMaster row
                        // has this ID.
                        if(qrycv==1)
                        {
                        Label1.Text = "Your CV Uploaded Successfully";
                        }
                        else
                        {
                        Label1.Text = "Error!While Uploading CV.Please Try Again";
                        }
                    }
                    else
                    {
                        Label1.Text = "You Have Already A CV Uploaded.Remove It.Then Upload A Fresh CV.<a href=SeekerAccount.aspx>Click Here</a>";
                    }
                }
                catch (Exception e3)
                {
                    // Database errors are shown through Label1, and the finally block still closes
                    // and disposes the connection.
                    Label1.Text=e3.Message;
                }
                finally
                {
                    Conn.Close();
                    Conn.Dispose();
                }
            }
            catch (Exception e2)
            {
            Label1.Text = e2.Message;
            }
        }
        else
        {
         Label1.Text = "Please Click On The Browse Button Then Upload";
        }
    }
    protected void ImageButton_Click(object sender, ImageClickEventArgs e)
    {
        // Holds the new TotalLogin value, which is the stored count plus one.
        int Login=0;
        
        string sqlConn = NORROZA.GlobalConnection.common();
        SqlConnection Conn = new SqlConnection(sqlConn);
        SqlConnection Conn1 = new SqlConnection(sqlConn);

        // Nothing happens unless both labels, filled from session in Page_Load, are non-empty.
        if (lbluid.Text != "" && lblpass.Text != "")
        {
            try
            {
                Conn.Open();
                // Substring throws for an ID shorter than two characters. That exception is caught
                // below and written to the response.
                String idPrefix = lbluid.Text.Substring(0,2);
                String sql = "select * from JobLogin where ID=@ID";
                String sqllogin = "select TotalLogin from JobLogin where ID=@ID";
                String sqllast = "select LastLoginTime from JobLogin where ID=@ID";
                SqlCommand cmd = new SqlCommand(sql, Conn);
                cmd.Parameters.AddWithValue("@ID", lbluid.Text);
                // Closing this reader also closes Conn, so the follow-up queries run on Conn1.
                SqlDataReader sqldr = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                // Every condition must hold: the prefix, an existing row, Activated 1, Locked 0,
                // and the stored ID and password equal to the trimmed labels. Short-circuit order
                // makes sure Read succeeds before any column is accessed.
                if (idPrefix == "JS" && sqldr.Read() && sqldr["Activated"].ToString() == "1" && sqldr["Locked"].ToString() == "0" && sqldr["ID"].ToString()== lbluid.Text.Trim()  && sqldr["Password"].ToString()== lblpass.Text.Trim())
                {
                    Session["Payable"] = sqldr["PayableUser"];

                    Session["uid"] = lbluid.Text;
                    Session["CanID"] = lbluid.Text;
                    sqldr.Close();
                    try
                    {
                        Conn1.Open();
                        SqlCommand cmdlogin = new SqlCommand(sqllogin, Conn1);
                        cmdlogin.Parameters.AddWithValue("@ID", lbluid.Text);
                        // The int cast needs a non-null integer. For example, a stored 4 becomes
                        // 5.
                        Login = (int)cmdlogin.ExecuteScalar() + 1;
                        SqlCommand cmdlast = new SqlCommand(sqllast, Conn1);
                        cmdlast.Parameters.AddWithValue("@ID", lbluid.Text);
                        DateTime sqlast = (DateTime)cmdlast.ExecuteScalar();
                        // A stored time of 1/1/1900 leaves FirstLogin null. Any other value is
                        // kept in FirstLogin.
                        if (sqlast != (Convert.ToDateTime("1/1/1900")))
                        {
                            Session["FirstLogin"] = sqlast;
                        }
                        else
                        {
                            Session["FirstLogin"] = null;
                        }
                        DateTime current = DateTime.Now;
                        String sqllast1 = "update JobLogin set LastLoginTime=@LastLoginTime,TotalLogin=@TotalLogin where ID=@ID";
                        SqlCommand cmdlast1 = new SqlCommand(sqllast1, Conn1);
                        cmdlast1.Parameters.AddWithValue("@LastLoginTime", current);
                        cmdlast1.Parameters.AddWithValue("@TotalLogin", Login);
                        cmdlast1.Parameters.AddWithValue("@ID", Session["uid"].ToString());
                        cmdlast1.ExecuteNonQuery();
                    }

                    catch (Exception e2)
                    {
                        Response.Write(e2.Message);
                    }
                    finally
                    {

                        Conn1.Close();
                        Conn1.Dispose();
                    }

                    // The redirect follows even when the counter update failed, because that
                    // failure is only written to the response.
                    Response.Redirect("SeekerAccount.aspx");
                }
            }
            catch (Exception e1)
            {
                Response.Write(e1.Message);
            }
            finally
            {

                Conn.Close();
                Conn.Dispose();
            }
        }
    }
}
