using System;
using System.Data;
using System.Data.SqlClient;
using ZenviVia.Data;
using ZenviVia.Role;

namespace ZenviVia.Documents {
  /// <summary>
  /// Holds only the result of the most recent Get*Permit call, and each call overwrites HavePermit.
  /// Dispose does nothing, so a using block around it releases nothing.
  /// </summary>
  public class Permit : IDisposable {
    /// <summary>
    /// False until one of the Get*Permit methods has run.
    /// </summary>
    private bool _havepermit;

    public Permit() {
    }

    /// <summary>
    /// Returns value that equals whether the use have the permit.
    /// </summary>
    /// <value>HavePermit</value>
    public bool HavePermit {
      get {
        return _havepermit;
      }
    }

    /// <summary>
    /// Receive permit:The current user want to get the message permit by give the parameters to the function.
    /// </summary>
    /// <param name="mainid">The main message id of the current user want to get permit.</param>
    /// <param name="usrid">The current user id.</param>
    public void GetReceivePermit(int mainid, int usrid) {
      // The permit is granted when the step exists and its UserID is usrid. Only whether a row
      // exists matters; the value read is never used.
      string sqlstr = "SELECT [DocumentStepID] FROM [oaDocumentStep] WHERE [DocumentStepID]='" + mainid + "' AND USERID='" + usrid + "'";
      using (SqlDataReader dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, sqlstr)) {
        _havepermit = dr.HasRows;
      }
    }

    /// <summary>
    /// Send permit:The current user send a message as parameter give to this function. 
    /// </summary>
    /// <param name="mainid">The id of the message that the current user want to get.</param>
    /// <param name="usrid">The current user id.</param>
    public void GetSentPermit(int mainid, int usrid) {
      // Same existence check, but against the step's sender instead of its recipient.
      string sqlstr = "SELECT [DocumentStepID] FROM [oaDocumentStep] WHERE [DocumentStepID]='" + mainid + "' AND SENDERID='" + usrid + "'";
      using (SqlDataReader dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, sqlstr)) {
        _havepermit = dr.HasRows;
      }
    }

    /// <summary>
    /// Send dept permit: The current user send a message to the dept and getting the permit of the sending message if he has the permit.
    /// </summary>
    /// <param name="conversationid">The id of thr message that the current user want to get.</param>
    /// <param name="usrid">The current user id.</param>
    public void GetSentDeptPermit(int conversationid, int usrid) {
      // Matches on ConversationID, so any step in that conversation sent by usrid grants the
      // permit.
      string sqlstr = "SELECT [DocumentStepID] FROM [oaDocumentStep] WHERE [ConversationID]='" + conversationid + "' AND SENDERID='" + usrid + "'";
      using (SqlDataReader dr = SqlHelper.ExecuteReader(SystemConfig.ConnectionString, CommandType.Text, sqlstr)) {
        _havepermit = dr.HasRows;
      }
    }

    #region IDisposable Members

    void IDisposable.Dispose() {
    }

    #endregion
  }
}
