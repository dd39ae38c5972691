/*
 * Main window that talks to a game server. The constructor builds a network client, binds a
 * command sender to its put method, hooks the color ball game-over callback and starts a
 * background thread. That thread loops pulling responses from netClient.get and acts on each
 * response type. Depending on the type it sets or clears the shared info field, shows a localized
 * message box, or hands downloaded grades to the color ball view. Menu handlers gather input
 * through modal dialogs and send requests through netCommand. Closing the window or choosing quit
 * runs quitOperation, which closes the client, aborts the thread and shuts the application down.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using netclient;
using Weiqi.Playing;
using Weiqi.Info;
using Weiqi.Hall;
using Weiqi.Room;
using Weiqi.Gui;

namespace galsato
{
  /// <summary>
  /// Window1.xaml 的交互逻辑
  /// </summary>
  public partial class Window1 : Window
  {
    /// <summary>
    /// Holds the logged-in user; it is set on a login or registration success and cleared on
    /// logout, and while set its name and password pre-fill the grade dialogs.
    /// </summary>
    private  UserAllInfo info=null;
    private MyLang.LangStr lang=new MyLang.LangStr();
	private  TwoLinkNetResponse netClient;
    private  NetCommand netCommand;
	private  ColorBall.Grade2 grade=null;
	private readonly string _version="五子彩球2.3";
	/// <summary>
	/// Name from the last register or login dialog, kept so that a later failure response, which
	/// carries no user info, can still name the user in its message.
	/// </summary>
	private  string requestName="";
    public Thread getMessage;
	
    public Window1()
    {
	  InitializeComponent();
	  // The same host and port are passed for both links of the client.
	  netClient=new TwoLinkNetResponse("127.0.0.1",7002,
	                                   "127.0.0.1",7002,null,null);
	  // Requests go out through netClient.put via this delegate, and their answers arrive later on
	  // the messageProcess thread, not as return values.
	  netCommand=new NetCommand(new SendClientRequest(netClient.put));
	  // Lets the color ball view call GameOverReport when a game ends.
	  _mainGui.colorball.gameOverReport=new ColorBall.GameOverReport(GameOverReport);
	  getMessage=new Thread(messageProcess);
	  getMessage.Start();
	  return;
    }
	
	private void messageProcess()
	  {
		while(true)
		  {
			// A null result is skipped and the loop polls again, so the thread keeps running after
			// errors until quitOperation aborts it.
			ServerResponse response=netClient.get();
			if(response==null)
			  continue;
			switch(response.type)
			  {
			  case ServerResponseType.login_succeed:
				{
			      info=response.info;
				  MessageBox.Show(lang.UserLoginSucceed_1(info.Info.uc.name));
				  break;
				}
			  case ServerResponseType.log_new_user_succeed:
				{
			      info=response.info;
				  MessageBox.Show(lang.NewUserRegSucceed_1(info.Info.uc.name));
				  break;
				}
			  case ServerResponseType.log_new_user_failure:
				{
				  MessageBox.Show(lang.NewUserRegFailure_1(requestName));
				  break;
				}
			  case ServerResponseType.login_passwd_wrong:
				{
				  MessageBox.Show(lang.LoginPasswdWrong_1(requestName));
				  break;
				}
			  case ServerResponseType.login_user_not_exist:
				{
				  MessageBox.Show(lang.UserNotExist_1(requestName));
				  break;
				}
			  case ServerResponseType.logout_succeed:
				{
                  info=null;
				  MessageBox.Show(lang.HasQuit_1);
				  break;
				}
			  case ServerResponseType.color_ball_upload_grade_succeed:
				{
				  MessageBox.Show(lang.UpLoadSucceed_1);
				  break;
				}
			  case ServerResponseType.color_ball_upload_grade_failure:
				{
				  MessageBox.Show(lang.UpLoadFailure_1);
				  break;
				}
			  case ServerResponseType.color_ball_download_grade_succeed:
				{
                  this.updateGrade(response.colorBallAllGrade);
				  MessageBox.Show(lang.DownLoadSucceed_1);
				  break;
				}
			  case ServerResponseType.color_ball_download_grade_failure:
				{
				  MessageBox.Show(lang.DownLoadFailure_1);
				  break;
				}
			  // On close the client disconnects, but this loop keeps calling get.
			  case ServerResponseType.close:
				{
				  netClient.DisConnect();
				  break;
				}
			  case ServerResponseType.new_passwd_succeed:
				{
				  MessageBox.Show(lang.ChangePasswdSucceed_1);
				  break;
				}
			  case ServerResponseType.new_passwd_failure_user_not_exist:
				{
				  MessageBox.Show(lang.ChangePasswdFailure_UserDoNotExist_1);
				  break;
				}
			  case ServerResponseType.new_passwd_failure_user_old_passwd_wrong:
				{
				  MessageBox.Show(lang.ChangePasswdFailure_OldPasswdWrong_1);
				  break;
				}
			  }
		  }
	  }
	
	/// <summary>
	/// Builds a Grade2 from the finished game's score and mode and shows it in the upload dialog,
	/// pre-filled if logged in. It uploads only if the dialog returns Ok and both name and password
	/// are non-null. The local grade hides the field of the same name, so the field is left
	/// unchanged.
	/// </summary>
	public void GameOverReport(ColorBall.Grade g,ColorBall.ColorBallMode mode)
	  {
		UpLoadGradeDialog dlg=new UpLoadGradeDialog();
		if(info!=null)
		  {
            dlg.UserName=info.Info.uc.name;
            dlg.Passwd=info.Info.uc.password;
		  }
		ColorBall.Grade2 grade=new ColorBall.Grade2();
		grade.g=g;
		grade.type=mode;
		dlg.Grade=grade;
		dlg.Owner=this;
		dlg.ShowDialog();
		if(dlg.Ok && grade!=null 
				  && dlg.UserName!=null
				  && dlg.Passwd!=null)
		  {
            netCommand.ColorBallUpLoadGrade(BoolFlag.yes,dlg.UserName,dlg.Passwd,g.grade,mode);
		  }
	  }
	
    /// <summary>
    /// Passes the server's grade list to the color ball view for storage.
    /// </summary>
    private void updateGrade(LinkedList<ColorBall.Grade2> grades)
      {
        _mainGui.colorball.saveDownLoadGrade(grades);
	  }
    
    /// <summary>
    /// Closing the window by any means goes through the same shutdown as the quit menu.
    /// </summary>
    protected override void OnClosed(EventArgs e)
      {
        quitOperation();
      }
	
#region menu response
	private void MenuQuit(object sender,RoutedEventArgs e)
	  {
		quitOperation();
	  }
	
	/// <summary>
	/// Each mode handler switches the color ball game mode and puts the matching mode label after
	/// the version text in the title.
	/// </summary>
	private void MenuNormal(object sender,RoutedEventArgs e)
      {
        _mainGui.colorball.Mode=ColorBall.ColorBallMode.normal;
		this.Title=_version+" 模式：传统";
      }
	
	private void MenuHard(object sender,RoutedEventArgs e)
      {
		_mainGui.colorball.Mode=ColorBall.ColorBallMode.hard;
		this.Title=_version+" 模式：较难";
      }
	
	private void MenuEasy(object sender,RoutedEventArgs e)
      {
		_mainGui.colorball.Mode=ColorBall.ColorBallMode.easy;
		this.Title=_version+" 模式：容易";
      }
	
	private void MenuChild(object sender,RoutedEventArgs e)
      {
		_mainGui.colorball.Mode=ColorBall.ColorBallMode.child;
		this.Title=_version+" 模式：儿童";
      }
	
	private void MenuDao(object sender,RoutedEventArgs e)
      {
		_mainGui.colorball.Mode=ColorBall.ColorBallMode.dao;
		this.Title=_version+" 模式：万花筒";
      }
	
	private void MenuYuan(object sender,RoutedEventArgs e)
      {
		_mainGui.colorball.Mode=ColorBall.ColorBallMode.yuan;
		this.Title=_version+" 模式：卷筒";
      }
	
	/// <summary>
	/// Registration sends empty email, introduction and sign-in text with level 0. requestName is
	/// set before sending so that a failure reply can name the user.
	/// </summary>
	private void MenuReg(object sender,RoutedEventArgs e)
	  {
		RegDialog dlg=new RegDialog();
		dlg.Owner=this;
		dlg.ShowDialog();
		if(dlg.Ok)
		  {
			requestName=dlg.UserName;
			netCommand.AddUser(BoolFlag.yes,dlg.UserName,dlg.Passwd,"","","",0);
		  }
	  }
	
	private void MenuLogin(object sender,RoutedEventArgs e)
	  {
		LoginDialog dlg=new LoginDialog();
		dlg.Owner=this;
		dlg.ShowDialog();
		if(dlg.Ok)
		  {
			requestName=dlg.UserName;
			netCommand.Login(BoolFlag.yes,dlg.UserName,dlg.Passwd);
		  }
	  }
	
	/// <summary>
	/// Uses the stored credentials when logged in, and otherwise whatever the user types; nothing
	/// is sent unless Ok is returned with both fields non-null.
	/// </summary>
	private void MenuDownLoadGrade(object sender,RoutedEventArgs e)
	  {
		DownLoadGradeDialog dlg=new DownLoadGradeDialog();
		dlg.Owner=this;
		if(info!=null)
		  {
            dlg.UserName=info.Info.uc.name;
            dlg.Passwd=info.Info.uc.password;
		  }
		dlg.ShowDialog();
		if(dlg.Ok && dlg.UserName !=null
				  && dlg.Passwd !=null)
		  {
			netCommand.ColorBalDownloadGrade(BoolFlag.yes,dlg.UserName,dlg.Passwd);
		  }
	  }
	
	/// <summary>
	/// Uploads a grade built here with a score of 100 and the current time; its type is left at the
	/// Grade2 default.
	/// </summary>
	private void MenuUpLoadGrade(object sender,RoutedEventArgs e)
	  {
		UpLoadGradeDialog dlg=new UpLoadGradeDialog();
		if(info!=null)
		  {
            dlg.UserName=info.Info.uc.name;
            dlg.Passwd=info.Info.uc.password;
		  }
		grade=new ColorBall.Grade2();
		grade.g=new ColorBall.Grade();
		grade.g.grade=100;
		grade.g.time=DateTime.Now;
		dlg.Grade=grade;
		dlg.Owner=this;
		dlg.ShowDialog();
		if(dlg.Ok && grade!=null 
				  && dlg.UserName!=null
				  && dlg.Passwd!=null)
		  {
            netCommand.ColorBallUpLoadGrade(BoolFlag.yes,dlg.UserName,dlg.Passwd,grade.g.grade,grade.type);
		  }
	  }
	
	private void MenuChangePasswd(object sender,RoutedEventArgs e)
	  {
		ChangePasswdDialog dlg=new ChangePasswdDialog();
		dlg.Owner=this;
		dlg.ShowDialog();
		if(dlg.Ok)
		  {
			netCommand.ChangePasswd(BoolFlag.yes,dlg.UserName,
                                    dlg.OldPasswd,dlg.NewPasswd);
		  }
		dlg.Close();
		return;
	  }
	
	private void MenuConnect(object sender,RoutedEventArgs e)
	  {
	  }
	
	private void MenuDisConnect(object sender,RoutedEventArgs e)
	  {
		
	  }
#endregion
#region quitoperation
	/// <summary>
	/// Reached from both MenuQuit and OnClosed.
	/// </summary>
	private void quitOperation()
	  {
		if(netClient!=null)
		  netClient.Close();
		getMessage.Abort();
	    Application.Current.Shutdown();
	  }
#endregion
	
	}
}
