/*
 * A windowed client for weiqi rooms that talks to a server through a TwoLinkNetResponse connection
 * on port 7002. The constructor builds the connection, a NetCommand that sends through the
 * connection's put, a NoopSender driven by that NetCommand, and a receive thread that pulls
 * ServerResponse objects off the connection. That thread posts each response to the UI dispatcher,
 * where ServerResponseToGui routes it by type to netContext, the _mainGui panels, a game room or a
 * message box. Menu and hall button handlers go the other way: they validate dialog input and send
 * requests through netCommand. Preferences live in userDefaultSet and are written to data/user.txt
 * after a login request and on quit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;
using System.Collections.Generic;
using Microsoft.Win32;
using Weiqi;
using Weiqi.Info;
using Weiqi.Dialog;
using Weiqi.Room;
using netclient;
using MyLang;

namespace galsato {
    /// <summary>
    /// Interaction logic for WeiqiClient.xaml
    /// </summary>
    public partial class WeiqiClient : Window {
        /// <summary>
        /// Static, so the numbers keep rising across window instances: the first click gives room
        /// 0, the next room 1, and so on.
        /// </summary>
        private static int MenuTestCreateRoomCount = 0;
        /// <summary>
        /// Outgoing requests go through its put, which is handed to NetCommand; incoming responses
        /// are read from its get by messageProcess.
        /// </summary>
        private TwoLinkNetResponse netClient;
        private NetCommand netCommand;
        private UpdateProcess2 update;
        /// <summary>
        /// Runs messageProcess, an endless loop, so quitOperation ends it with Abort.
        /// </summary>
        public Thread getMessage;
        /// <summary>
        /// Kept as a field so the recv_mail response, handled later on the UI thread, can reach the
        /// dialog that MenuNetRecvMail opened.
        /// </summary>
        private RecvMail recvMailGui;
        /// <summary>
        /// Simplified Chinese is only the starting value; loadUserDefaultSet replaces it with the
        /// saved language during construction.
        /// </summary>
        private LangStr lang = new LangStr() { Lang = MyLang.Language.chinese_simple };
        /// <summary>
        /// Local copy of the server's state: the logged-in user's info plus user and room lists. It
        /// is cleared on logout, on disconnect and before each new login is stored.
        /// </summary>
        public WeiqiNetContext netContext = new WeiqiNetContext();
        /// <summary>
        /// Set to true only by the login_succeed response and reset on logout, disconnect or
        /// same-name login; MenuNetLogin does nothing while it is true.
        /// </summary>
        public bool LoginSucceed = false;
        /// <summary>
        /// loadUserDefaultSet replaces this object, so anything that keeps a reference must take it
        /// after that call.
        /// </summary>
        public UserDefine userDefaultSet = new UserDefine();
        private NoopSender NoopSender;
        public WeiqiClient() {
            InitializeComponent();

            // The window is sized to five sixths of the primary screen's working area with integer
            // math: a 1920 by 1040 area gives 1600 wide and 866 tall, because 5200 / 6 truncates.
            System.Drawing.Rectangle r = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea;
            this.Height = r.Height * 5 / 6;
            this.Width = r.Width * 5 / 6;

            // The update window starts hidden and gets quitOperation as its quit callback, so it
            // can shut the whole client down.
            update = new UpdateProcess2();
            update.quit = new QuitApplication(quitOperation);
            update.Hide();

            string server = Properties.Settings.Default.ServerAddress;
            // Both links use the same address from settings and the same port; NetWorkStatusReport
            // is passed in as the callback for connection state changes.
            netClient = new TwoLinkNetResponse(server, 7002, server, 7002, update, this.NetWorkStatusReport);

            netCommand = new NetCommand(netClient.put);

            // NoopSender sends through netCommand, so it has to be created after netCommand
            // exists.
            if (NoopSender==null)
            {
                NoopSender = new NoopSender();
                NoopSender.Commander = netCommand;
                NoopSender.Start();
            }


            // The receive loop starts only once netClient exists, because it calls netClient.get
            // straight away. Responses it posts to the dispatcher cannot run until this
            // constructor returns on the UI thread, so the wiring below is in place first.
            getMessage = new Thread(new ThreadStart(messageProcess));
            getMessage.Start();

            // Settings load before LangSet so the saved language is the one applied. They also
            // load before _mainGui is handed userDefaultSet, because loading swaps that object.
            loadUserDefaultSet();
            LangSet();
            bindLists();

            // The main panel and its hall and server-command parts all share the same context,
            // settings and NetCommand as this window.
            netContext.Root = this;
            _mainGui.Root = this;
            _mainGui.UserDefalut = userDefaultSet;
            _mainGui.NetContext = netContext;
            _mainGui.NetCommand = netCommand;
            _mainGui.weiqiHall.NCommand = netCommand;
            _mainGui.ServerCommand.NetCommand = netCommand;

            // The hall's buttons reuse the same handlers as the menu entries, so both paths behave
            // the same.
            _mainGui.weiqiHall._buttons.CreateRoom.Click += new RoutedEventHandler(this.MenuCreateRoom);
            _mainGui.weiqiHall._buttons.Search.Click += new RoutedEventHandler(this.MenuSearchUser);
            _mainGui.weiqiHall._buttons.Set_Passwd.Click += new RoutedEventHandler(this.MenuNetChangePasswd);
            _mainGui.weiqiHall._buttons.Set_Chat.Click += new RoutedEventHandler(Set_Chat_Checked);
            _mainGui.weiqiHall._buttons.Set_Invite.Click += new RoutedEventHandler(Set_Invite_Checked);

            // A local color ball panel opens at startup; this is the same call as the Local menu
            // entry.
            _mainGui.AddColorBallLocal();

            // LangSet runs a second time now that the main panel holds its root, settings and
            // context.
            LangSet();
        }
        /// <summary>
        /// Every menu is relabelled from lang, and then the same LangStr object goes to the main
        /// panel, the connection and the context, so one change of lang.Lang reaches all of them.
        /// </summary>
        private void LangSet() {
            Menu_Lang.Header = lang.Menu_Lang_7;
            Menu_Cn.Header = lang.Menu_Lang_Cn_7;
            Menu_En.Header = lang.Menu_Lang_En_7;


            Menu_Net.Header = lang.Menu_Net;
            Menu_Net_Register.Header = lang.Menu_Net_Register;
            Menu_Net_Login.Header = lang.Menu_Net_Login;
            Menu_Net_Logout.Header = lang.Menu_Net_Logout;
            Menu_Net_Change_Passwd.Header = lang.Menu_Net_Change_Passwd;
            Menu_Net_PersonMessageReport.Header = lang.PersonMessageReport_Title;
            Menu_Net_Recv_Mail.Header = lang.RecvMail;
            Menu_Net_Send_Mail.Header = lang.SendMail;


            
            Menu_File.Header = lang.Menu_File;
            Menu_File_Exit.Header = lang.Menu_File_Exit;

            Menu_Local.Header = lang.Local;
            Menu_Local_ColorBall.Header = lang.Type_ColorBall;



            _mainGui.LangStrSet(lang);
            netClient.LangStrSet(lang);
            netContext.Lang = lang;
        }
        /// <summary>
        /// Reads data/user.txt, relative to the working directory, and adopts its language; the
        /// loaded UserDefine replaces the current object.
        /// </summary>
        public void loadUserDefaultSet() {
            userDefaultSet = UserDefine.LoadFromSoapFile("data/user.txt");
            lang.Lang = userDefaultSet.Lang;
        }
        /// <summary>
        /// Writes the whole settings object back to data/user.txt, including any saved user name
        /// and password.
        /// </summary>
        public void saveUserDefaultSet() {
            UserDefine.SaveToSoapFile(userDefaultSet, "data/user.txt");

        }
        /// <summary>
        /// The main panel's lists are bound to netContext, so later changes to the context's users
        /// and rooms show up there.
        /// </summary>
        private void bindLists() {
            _mainGui.bindLists(netContext);
        }
        /// <summary>
        /// Closing the window takes the same shutdown path as File &gt; Exit.
        /// </summary>
        protected override void OnClosed(EventArgs e) {
            quitOperation();
        }


        /// <summary>
        /// IsChecked is a nullable bool. The null (indeterminate) state sends nothing, while true
        /// or false is sent as the new invite setting.
        /// </summary>
        private void Set_Invite_Checked(object sender, RoutedEventArgs e) {
            CheckBox b = (CheckBox)sender;
            bool select = false;
            if (b.IsChecked == null) {
            } else {
                select = b.IsChecked.Value;
                if (netCommand != null) netCommand.SetInvite(select, BoolFlag.no);
            }
        }

        /// <summary>
        /// Same three-state handling as the invite box, sent as the chat setting.
        /// </summary>
        private void Set_Chat_Checked(object sender, RoutedEventArgs e) {
            CheckBox b = (CheckBox)sender;
            bool select = false;
            if (b.IsChecked == null) {
            } else {
                select = b.IsChecked.Value;
                if (netCommand != null) netCommand.SetChat(select, BoolFlag.no);
            }
        }

        /// <summary>
        /// The connection calls this, so the reset is marshalled onto the UI thread with
        /// BeginInvoke. Only DisConnect is acted on, and it resets state the same way
        /// logout_succeed does.
        /// </summary>
        public void NetWorkStatusReport(NetWorkStatus ns) {
            if (ns == NetWorkStatus.DisConnect) {
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate {
                    LoginSucceed = false;
                    netContext.Clear();
                    Title = "";
                    _mainGui.RemoveAllNetItem();
                }));
            }
        }
        /// <summary>
        /// Settings are saved first, then the connection is closed and the sender and receive
        /// thread are aborted. getMessage is a foreground thread running an endless loop, so it
        /// would keep the process alive if it were not aborted.
        /// </summary>
        private void quitOperation() {
            saveUserDefaultSet();
            if (netClient != null) {
                netClient.Close();
            }
            if (NoopSender!=null)
            {
                NoopSender.Abort();
            }
            getMessage.Abort();
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Shows a ReChallenge dialog without rule data and ignores the answer.
        /// </summary>
        private void MenuTestReChallenge(object sender, RoutedEventArgs e) {
            ReChallenge rc = new ReChallenge();
            rc.Owner = this;
            rc.LangStrSet(lang);
            rc.ShowDialog();
        }
        /// <summary>
        /// Fills a Challenge dialog with two fixed level-1 players named left and right; nothing is
        /// sent, whatever the answer.
        /// </summary>
        private void MenuTestChallenge(object sender, RoutedEventArgs e) {
            Challenge c = new Challenge();
            c.Owner = this;
            c.LangStrSet(lang);
            UserInfoHead t1 = new UserInfoHead() { Name = "left", Level = new GoLevel(1) };
            UserInfoHead t2 = new UserInfoHead() { Name = "right", Level = new GoLevel(1) };
            c.SetRunnerInfo(t1, t2);
            c.ShowDialog();
            if (c.Ok) { }
        }
        /// <summary>
        /// Adds a room only on this side, with an empty head and the next counter value as its
        /// number. No NetCommand is passed.
        /// </summary>
        private void MenuTestCreateRoom(object sender, RoutedEventArgs e) {
            RoomInfo r = new RoomInfo();
            r.Head = new RoomInfoHead();
            r.Head.RoomNumber = MenuTestCreateRoomCount;
            MenuTestCreateRoomCount++;
            _mainGui.AddGameRoom(r, false, null);
        }
        private void MenuTestBlog(object sender, RoutedEventArgs e) {
            _mainGui.AddColorBallLocal();
        }
        /// <summary>
        /// The search name comes from the hall input box, and empty or null text does nothing. The
        /// box is cleared before the request goes out, and the answer comes back as
        /// search_user_detail_result or search_user_no_find.
        /// </summary>
        private void MenuSearchUser(object sender, RoutedEventArgs e) {
            string name = _mainGui.weiqiHall._buttons.Input.Text;
            if (name == null || name.Length == 0) return;
            _mainGui.weiqiHall._buttons.Input.Text = "";
            netCommand.UserDetail(name, BoolFlag.yes);
        }

        /// <summary>
        /// Each language handler sets lang, relabels everything and records the choice in
        /// userDefaultSet. The choice reaches disk only when settings are next saved, at quit or
        /// after a login request.
        /// </summary>
        private void MenuLangCn(object sender, RoutedEventArgs e) {
            lang.Lang = MyLang.Language.chinese_simple;
            LangSet();
            userDefaultSet.Lang = lang.Lang;
        }
        private void MenuLangEn(object sender, RoutedEventArgs e) {
            lang.Lang = MyLang.Language.english;
            LangSet();
            userDefaultSet.Lang = lang.Lang;
        }
        private void MenuLangFtCn(object sender, RoutedEventArgs e) {
            lang.Lang = MyLang.Language.chinese_traditional;
            LangSet();
            userDefaultSet.Lang = lang.Lang;
        }
        private void MenuFileExit(object sender, RoutedEventArgs e) {
            quitOperation();
        }
        /// <summary>
        /// Name and password must each be 3 to 20 characters, inclusive. The checks run in order
        /// and only the first failure is shown: a 2-character name with a 30-character password
        /// reports only the short name. Valid input sends AddUser with three empty strings, and the
        /// server answers with log_new_user_succeed or log_new_user_failure.
        /// </summary>
        private void MenuNetRegister(object sender, RoutedEventArgs e) {
            WeiqiRegisterDialog dial = new WeiqiRegisterDialog();
            dial.Owner = this;
            dial.LangStrSet(lang);
            dial.ShowDialog();
            if (dial.Ok) {
                if (dial.UserName.Length > 20) {
                    MessageBox.Show(lang.Warning_UserName_Too_Long);
                } else if (dial.UserName.Length < 3) {
                    MessageBox.Show(lang.Warning_UserName_Too_Short);
                } else if (dial.Passwd.Length > 20) {
                    MessageBox.Show(lang.Warning_Passwd_Too_Long);
                } else if (dial.Passwd.Length < 3) {
                    MessageBox.Show(lang.Warning_Passwd_Too_Short);
                } else
                    netCommand.AddUser(BoolFlag.no, dial.UserName, dial.Passwd, "", "", "", dial.Level);
            }
        }
        /// <summary>
        /// Prefills the dialog from saved settings; the save box starts checked only when both the
        /// name and the password are kept.
        /// </summary>
        private void MenuNetLogin(object sender, RoutedEventArgs e) {
            if (LoginSucceed) return;
            LoginDialog dial = new LoginDialog();
            dial.Owner = this;
            dial.LangStrSet(lang);
            if (userDefaultSet.IsKeepUserName) {
                dial.UserName = userDefaultSet.UserName;
            }
            if (userDefaultSet.IsKeepPasswd) {
                dial.Passwd = userDefaultSet.Passwd;
            }
            if (userDefaultSet.IsKeepUserName && userDefaultSet.IsKeepPasswd) {
                dial._save.IsChecked = true;
            } else {
                dial._save.IsChecked = false;
            }
            dial.ShowDialog();
            if (dial.Ok) {
                // Same 3-to-20 rules and check order as registration.
                if (dial.UserName.Length > 20) {
                    MessageBox.Show(lang.Warning_UserName_Too_Long);
                } else if (dial.UserName.Length < 3) {
                    MessageBox.Show(lang.Warning_UserName_Too_Short);
                } else if (dial.Passwd.Length > 20) {
                    MessageBox.Show(lang.Warning_Passwd_Too_Long);
                } else if (dial.Passwd.Length < 3) {
                    MessageBox.Show(lang.Warning_Passwd_Too_Short);
                } else {
                    // The request goes out first, and the credentials are then stored or wiped and
                    // written to disk at once, whatever the server later answers. LoginSucceed
                    // changes only when login_succeed arrives.
                    netCommand.Login(BoolFlag.no, dial.UserName, dial.Passwd);
                    // IsChecked is bool?, so comparing it with true treats null like unchecked,
                    // which clears the saved name and password.
                    if (dial._save.IsChecked == true) {
                        userDefaultSet.IsKeepPasswd = true;
                        userDefaultSet.IsKeepUserName = true;
                        userDefaultSet.UserName = dial.UserName;
                        userDefaultSet.Passwd = dial.Passwd;
                        saveUserDefaultSet();
                    } else {
                        userDefaultSet.IsKeepPasswd = false;
                        userDefaultSet.IsKeepUserName = false;
                        userDefaultSet.UserName = "";
                        userDefaultSet.Passwd = "";
                        saveUserDefaultSet();
                    }
                }
            }
        }
        private void MenuNetLogout(object sender, RoutedEventArgs e) {
            netCommand.Logout(BoolFlag.no);
        }
        /// <summary>
        /// Only the new password is length-checked, to 3 to 20 characters; the name and old
        /// password go as typed, and the result arrives as one of the new_passwd responses.
        /// </summary>
        private void MenuNetChangePasswd(object sender, RoutedEventArgs e) {
            ChangePasswdDialog dial = new ChangePasswdDialog();
            dial.Owner = this;
            dial.LangStrSet(lang);
            dial.ShowDialog();
            if (dial.Ok) {
                if (dial.NewPasswd.Length > 20) {
                    MessageBox.Show(lang.Warning_Passwd_Too_Long);
                } else if (dial.NewPasswd.Length < 3) {
                    MessageBox.Show(lang.Warning_Passwd_Too_Short);
                } else
                    netCommand.ChangePasswd(BoolFlag.no, dial.UserName, dial.OldPasswd, dial.NewPasswd);
            }
            dial.Close();
        }
        /// <summary>
        /// Needs the logged-in user's info. The three rich text boxes are prefilled from it, with
        /// null fields shown as empty.
        /// </summary>
        private void MenuNetPersonMessageReport(object sender, RoutedEventArgs e) {
            if (netContext == null || netContext.Info == null || netContext.Info.Info == null) return;
            PersonMessageReport dial = new PersonMessageReport();
            dial.Owner = this;
            dial.LangStrSet(lang);
            dial._email_data.AppendText(netContext.Info.Info.uc.email_addr ?? "");
            dial._signin_data.AppendText(netContext.Info.Info.uc.sign_in ?? "");
            dial._introduce_data.AppendText(netContext.Info.Info.uc.introduce ?? "");
            dial.ShowDialog();
            // The text is read after the dialog closes but used only when Ok is set. A TextRange
            // over a whole FlowDocument includes the final paragraph break, so the values sent and
            // stored carry it.
            TextRange textRange = new TextRange(dial._email_data.Document.ContentStart, dial._email_data.Document.ContentEnd); string mail = textRange.Text;
            textRange = new TextRange(dial._introduce_data.Document.ContentStart, dial._introduce_data.Document.ContentEnd); string introduce = textRange.Text;
            textRange = new TextRange(dial._signin_data.Document.ContentStart, dial._signin_data.Document.ContentEnd); string signin = textRange.Text;
            if (dial.Ok) {
                // The same values are sent and copied into the local user info, so reopening the
                // dialog shows what was sent.
                netCommand.PresonMessageReport(introduce, signin, mail);
                netContext.Info.Info.uc.email_addr = mail;
                netContext.Info.Info.uc.sign_in = signin;
                netContext.Info.Info.uc.introduce = introduce;
            }
        }
        /// <summary>
        /// The mail request is sent before the modal dialog opens. ShowDialog keeps the dispatcher
        /// running, so the recv_mail response can fill recvMailGui.CoreData while the dialog is up.
        /// </summary>
        private void MenuNetRecvMail(object sender, RoutedEventArgs e) {
            if (netContext == null || netContext.Info == null || netContext.Info.Info == null) return;
            netCommand.RecvMail();
            recvMailGui = new RecvMail();
            recvMailGui.Owner = this;
            recvMailGui.LangStrSet(lang);
            // In the inbox, b2 answers and b1 deletes; in the outbox, b1 deletes.
            recvMailGui._inBox._b2.Click += new RoutedEventHandler(AnswerInBoxMail);
            recvMailGui._inBox._b1.Click += new RoutedEventHandler(DelInBoxMail);
            recvMailGui._outBox._b1.Click += new RoutedEventHandler(DelOutBoxMail);
            recvMailGui.ShowDialog();
        }
        /// <summary>
        /// Replies to the selected inbox mail with its sender as recipient and a prefixed title, so
        /// Hello becomes Re: Hello. Nothing happens if no mail is selected.
        /// </summary>
        private void AnswerInBoxMail(object sender, RoutedEventArgs e) {
            Mail mail = (Mail)recvMailGui._inBox.InBoxView.SelectedItem;
            if (mail == null) return;
            SendMailTo(mail.Sender, "Re: " + mail.Title);
        }
        /// <summary>
        /// Sends the delete with true, marking an inbox mail, and drops it from the list right away
        /// without waiting for any reply.
        /// </summary>
        private void DelInBoxMail(object sender, RoutedEventArgs e) {
            Mail mail = (Mail)recvMailGui._inBox.InBoxView.SelectedItem;
            if (mail == null) return;
            if (netContext == null || netContext.Info == null || netContext.Info.Info == null) return;
            netCommand.DelMail(mail.Number, true);
            recvMailGui._inBox.CoreData.Remove(mail);
        }
        /// <summary>
        /// Same as the inbox delete, but false marks the mail as an outbox one.
        /// </summary>
        private void DelOutBoxMail(object sender, RoutedEventArgs e) {
            Mail mail = (Mail)recvMailGui._outBox.OutBoxView.SelectedItem;
            if (mail == null) return;
            if (netContext == null || netContext.Info == null || netContext.Info.Info == null) return;
            netCommand.DelMail(mail.Number, false);
            recvMailGui._outBox.CoreData.Remove(mail);
        }
        /// <summary>
        /// Opens the mail dialog with a blank recipient and title.
        /// </summary>
        private void MenuNetSendMail(object sender, RoutedEventArgs e) {
            SendMailTo("", "");
        }
        /// <summary>
        /// The mail dialog addressed to name under title, as the user lists' short mail opens it
        /// too; a sent mail carries this user as its sender.
        /// </summary>
        public void SendMailTo(string name, string title) {
            // The mail dialog is not opened without login info, because the sender name is taken
            // from it.
            if (netContext == null || netContext.Info == null || netContext.Info.Info == null) return;
            Weiqi.Dialog.SendMail dial = new Weiqi.Dialog.SendMail();
            dial.Owner = this;
            dial.LangStrSet(lang);
            dial._Title_Data.Text = title;
            dial._SendTo_Data.Text = name;
            dial.ShowDialog();
            if (dial.Ok) {
                Mail m = dial.Mail;
                // The sender is always the logged-in name, replacing whatever the dialog's Mail
                // held.
                m.Sender = netContext.Info.Info.uc.name;
                netCommand.SendMail(m);
            }
        }
        /// <summary>
        /// The private chat with name, opened here and on the other's side.
        /// </summary>
        public void ChatWith(string name) {
            // The chat is opened on this side with an empty talk message, and the same empty
            // message is then sent so the named user gets it too.
            _mainGui.Message("", MessageCode.talk, name);
            netCommand.Message(BoolFlag.no, "", MessageCode.talk, name);
        }
        /// <summary>
        /// Sends the title, info and password from the dialog; nothing is added on this side here.
        /// </summary>
        private void MenuCreateRoom(object sender, RoutedEventArgs e) {
            CreateRoom2 dial = new CreateRoom2();
            dial.Owner = this;
            dial.LangStrSet(lang);
            dial.ShowDialog();
            if (dial.Ok) {
                netCommand.CreateAndEnterRoom(dial.TitleData, dial.Info, dial.Passwd);
            }
        }
        private void MenuLocalColorBall(object sender, RoutedEventArgs e) {
            _mainGui.AddColorBallLocal();
        }


        /// <summary>
        /// Looks up the room by op.qiziRoomNumber and ignores operations for rooms not open here.
        /// Every operation is first passed to Set on the board, and its type then decides what else
        /// happens.
        /// </summary>
        private void GameOperatonProcess(GameOperation op, int roomNumber) {
            GameRoom gameRoom = _mainGui.SearchGameRoom(op.qiziRoomNumber);
            if (gameRoom == null) return;
            gameRoom._weiqi.Set(op);
            // A color choice also updates which colors show as selected.
            if (op.type == GameOperationType.select_color) {
                gameRoom._weiqi.SetColorSelect(op.beSelectedBlack, op.beSelectedWhite);
            } else if (op.type == GameOperationType.give_up) {
                // A give-up only informs: the dialog names the room and the sender.
                OkDialog m=new OkDialog();
                m.Owner=this;
                m._ok.Content = lang.Ok;
                m.Title = lang.GiveUp_Message;
                m._message.Content = lang.Room + " " + op.qiziRoomNumber + " " + op.sender + " : " + lang.GiveUp_Message;
                m.ShowDialog();
                
            } else if (op.type == GameOperationType.regret) {
                // Only a runner is asked to answer; anyone else gets just the Set above. An agree
                // goes to the server and is applied here through Set, while a refuse goes to the
                // server and is only posted as a game message.
                if (gameRoom._weiqi.myIsRunner()) {
                    // ShowDialog blocks this handler, but the dispatcher keeps pumping, so later
                    // responses can be handled while the question is open.
                    YesOrNoMessageDialog m = new YesOrNoMessageDialog();
                    m.Owner = this;
                    m.LangStrSet(lang);
                    m.Title = lang.Room + " " + op.qiziRoomNumber + " " + lang.Regret;
                    m._message.Content = lang.Room + " " + op.qiziRoomNumber + " " + op.sender + " : " + lang.Regret_Message;
                    m.ShowDialog();
                    if (m.Ok) {
                        GameOperation reOp = new GameOperation() {
                            type = GameOperationType.regret_agree,sender = netContext.MyInfoHead.Brief,
                            qiziRoomNumber = op.qiziRoomNumber
                        };
                        netCommand.GameOperation(BoolFlag.no, reOp);
                        // Set takes the two moves back here too, as on the other boards.
                        gameRoom._weiqi.Set(reOp);
                    } else {
                        GameOperation reOp = new GameOperation() {
                            type = GameOperationType.regret_refuse,
                            sender = netContext.MyInfoHead.Brief,
                            qiziRoomNumber = op.qiziRoomNumber
                        };
                        netCommand.GameOperation(BoolFlag.no, reOp);
                        gameRoom._weiqi.GameMessage(reOp);
                    }
                }
            } else if (op.type == GameOperationType.regret_agree) {
                // Answers to this user's own requests are only shown, in a dialog naming the room
                // and the sender.
                OkDialog m = new OkDialog();
                m.Owner = this;
                m._ok.Content = lang.Ok;
                m.Title = lang.RegretAgree;
                m._message.Content = lang.Room + " " + op.qiziRoomNumber + " " + op.sender + " : " + lang.RegretAgree;
                m.ShowDialog();
            } else if (op.type == GameOperationType.regret_refuse) {
                OkDialog m = new OkDialog();
                m.Owner = this;
                m._ok.Content = lang.Ok;
                m.Title = lang.RegretRefuse;
                m._message.Content = lang.Room + " " + op.qiziRoomNumber + " " + op.sender + " : " + lang.RegretRefuse;
                m.ShowDialog();
            } else if (op.type == GameOperationType.peace) {
                // As with regret, only a runner is asked. Either answer is sent and posted to the
                // room's messages, and the board itself is not changed here.
                if (gameRoom._weiqi.myIsRunner()) {
                    YesOrNoMessageDialog m = new YesOrNoMessageDialog();
                    m.Owner = this;
                    m.LangStrSet(lang);
                    m.Title = lang.Room + " " + op.qiziRoomNumber + " " + lang.PeaceRequest_Title;
                    m._message.Content = lang.Room + " " + op.qiziRoomNumber + " " + op.sender + " : " + lang.PeaceRequest_Message;
                    m.ShowDialog();
                    if (m.Ok) {
                        GameOperation reOp = new GameOperation() {
                            type = GameOperationType.peace_agree,
                            sender = netContext.MyInfoHead.Brief,
                            qiziRoomNumber = op.qiziRoomNumber
                        };
                        netCommand.GameOperation(BoolFlag.no, reOp);
                        gameRoom._weiqi.GameMessage(reOp);
                    } else {
                        GameOperation reOp = new GameOperation() {
                            type = GameOperationType.peace_refuse,
                            sender = netContext.MyInfoHead.Brief,
                            qiziRoomNumber = op.qiziRoomNumber
                        };
                        netCommand.GameOperation(BoolFlag.no, reOp);
                        gameRoom._weiqi.GameMessage(reOp);
                    }
                }
            } else if (op.type == GameOperationType.peace_agree) {
                OkDialog m = new OkDialog();
                m._ok.Content = lang.Ok;
                m.Owner = this;
                m.Title = lang.PeaceAgree;
                m._message.Content = lang.Room + " " + op.qiziRoomNumber + " " + op.sender + " : " + lang.PeaceAgree;
                m.ShowDialog();
            } else if (op.type == GameOperationType.peace_refuse) {
                OkDialog m = new OkDialog();
                m._ok.Content = lang.Ok;
                m.Owner = this;
                m.Title = lang.PeaceRefuse;
                m._message.Content = lang.Room + " " + op.qiziRoomNumber + " " + op.sender + " : " + lang.PeaceRefuse;
                m.ShowDialog();
            } else if (op.type == GameOperationType.compute_game_result_agree ) {
                OkDialog m = new OkDialog();
                m._ok.Content = lang.Ok;
                m.Owner = this;
                m.Title = lang.ComputeAgree;
                m._message.Content = lang.Room + " " + op.qiziRoomNumber + " " + op.sender + " : " + lang.ComputeAgree;
                m.ShowDialog();
            }else if(op.type==GameOperationType.compute_game_result_refuse){
                OkDialog m = new OkDialog();
                m._ok.Content = lang.Ok;
                m.Owner = this;
                m.Title = lang.ComputeRefuse;
                m._message.Content = lang.Room + " " + op.qiziRoomNumber + " " + op.sender + " : " + lang.ComputeRefuse;
                m.ShowDialog();
            } else if (op.type == GameOperationType.compute_game_result) {
                // Only a runner is asked. Agreeing also switches the board into its mode for
                // computing the result; refusing just sends and posts the refusal.
                if (gameRoom._weiqi.myIsRunner()) {
                    ComputeRequest m = new ComputeRequest();
                    m.Owner = this;
                    m.LangStrSet(lang);
                    m.SetRoomNumber(op.qiziRoomNumber);
                    m.ShowDialog();
                    if (m.Ok) {
                        GameOperation reOp = new GameOperation()
                        {
                            type = GameOperationType.compute_game_result_agree,
                            sender = netContext.MyInfoHead.Brief,
                            qiziRoomNumber = op.qiziRoomNumber
                        };
                        netCommand.GameOperation(BoolFlag.no, reOp);
                        gameRoom._weiqi.GameMessage(reOp);
                        gameRoom._weiqi.EnterComputeResultModeForInGame();
                    } else {
                        GameOperation reOp = new GameOperation()
                        {
                            type = GameOperationType.compute_game_result_refuse,
                            sender = netContext.MyInfoHead.Brief,
                            qiziRoomNumber = op.qiziRoomNumber
                        };
                        netCommand.GameOperation(BoolFlag.no, reOp);
                        gameRoom._weiqi.GameMessage(reOp);
                    }
                }
            } else if (op.type == GameOperationType.server_publish_game_result) {
            }
        }
        /// <summary>
        /// A color ball operation goes only to a room open here, found by the shared room number.
        /// </summary>
        private void ColorBallOperationResponseProcess(ServerResponse s) {
            GameRoom gameRoom = _mainGui.SearchGameRoom(s.shareRoomNumber);
            if (gameRoom == null) return;
            gameRoom._colorball.SetOperation(s.colorballOperation);
        }
        private void GameServerResponseProcess(ServerResponse s) {
            //server response
            if (s.gameResponse.type == GameServerResponseType.game_begin) {
                // game_begin finds its room through the record's rule rather than through
                // shareRoomNumber.
                GameRoom gameRoom = _mainGui.SearchGameRoom(s.gameResponse.record.Rule.roomNumber);
                if (gameRoom == null) return;
                gameRoom._weiqi.GameBegin(s.gameResponse.record);
            } else if (s.gameResponse.type == GameServerResponseType.game_operation) {
                //server response
                GameOperatonProcess(s.gameResponse.operation, s.gameResponse.operation.qiziRoomNumber);
            } else if (s.gameResponse.type == GameServerResponseType.none) {
            } else if (s.gameResponse.type == GameServerResponseType.request) {
                // Only send_rule requests are handled. Agree, Modify and Refuse are checked in
                // that order, and a dialog closed with none of them set sends no reply. Modify
                // sends the edited rule back as a new challenge.
                if (s.gameResponse.request.type == GameClientRequestType.send_rule) {
                    ReChallenge cr = new ReChallenge();
                    cr.Owner = this;
                    cr.LangStrSet(lang);
                    cr.RuleData = s.gameResponse.request.rule;
                    cr.ShowDialog();
                    if (cr.Agree) {
                        netCommand.Agree(cr.RecvRule);
                    } else if (cr.Modify) {
                        netCommand.Challenge(cr.RuleData);
                    } else if (cr.Refuse) {
                        netCommand.Refuse(cr.RecvRule);
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread for every response and takes one branch per response type; types
        /// with an empty branch or no branch are dropped.
        /// </summary>
        private void ServerResponseToGui(ServerResponse s) {
            if (s.type == ServerResponseType.recv_mail) {
                // recvMailGui is created by MenuNetRecvMail, which sends the request that produces
                // this response.
                recvMailGui.CoreData = s.mails;
            } else if (s.type == ServerResponseType.send_mail_fail_dest_user_no_exist) {
                MessageBox.Show(lang.MailSendFailure);
            } else if (s.type == ServerResponseType.send_mail_succeed) {
                MessageBox.Show(lang.MailSendSucceed);
            } else if (s.type == ServerResponseType.challenge_invite) {
                // The inviter is looked up by name in the context, and the answer goes back keyed
                // by the same name.
                UserInfoHead user = netContext.SearchUser(s.shareName);
                ChallengeInvite invite = new ChallengeInvite();
                invite.LangStrSet(lang);
                invite.Sender = user;
                invite.Owner = netContext.Root;
                invite.ShowDialog();
                if(invite.Ok){
                    netCommand.ChallengeInviteAgree(s.shareName);
                } else {
                    netCommand.ChallengeInviteRefuse(s.shareName);
                }
            } else if (s.type == ServerResponseType.challenge_invite_agree) {
                
            } else if (s.type == ServerResponseType.challenge_invite_refuse) {
                
            } else if (s.type == ServerResponseType.close) {
            } else if (s.type == ServerResponseType.adapter_terminate) {
                // On adapter_terminate the local lists are emptied, the connection is dropped and
                // the title is cleared.
                netContext.Clear();
                netClient.DisConnect();
                Title = "";
            } else if (s.type == ServerResponseType.break_line_timer_update) {
                // The break-line timer update goes only to a room open here, with the black and
                // the white values passed side by side.
                GameRoom gameRoom = _mainGui.SearchGameRoom(s.shareRoomNumber);
                if (gameRoom != null)
                {
                    gameRoom._weiqi.OpenedRoomBreakLineTimerUpdate(s.breakLineIsBlack, s.breakLineCountBlack, s.breakLineTimerSecBlack,
                        s.breakLineIsWhite, s.breakLineCountWhite, s.breakLineTimerSecWhite);
                }
            } else if (s.type == ServerResponseType.same_name_user_login_succeed) {
                // Handled the same way as logout_succeed below.
                LoginSucceed = false;
                netContext.Clear();
                Title = "";
                _mainGui.RemoveAllNetItem();
            } else if (s.type == ServerResponseType.login_succeed) {
                // The context is cleared before the new info is stored, so nothing from an earlier
                // session remains; NetCommand is given the same info object.
                LoginSucceed = true;
                netContext.Clear();
                netContext.Info = s.info;
                netCommand.MyInfo = s.info;
                Title = netContext.Info.Info.uc.name;
                _mainGui.AddHall();
                // The checkboxes mirror the server's flags. Setting IsChecked in code does not
                // raise Click, so SetChat and SetInvite are not sent back.
                _mainGui.weiqiHall._buttons.Set_Chat.IsChecked = netContext.Info.Info.goField.IsAcceptPersonMessage;
                _mainGui.weiqiHall._buttons.Set_Invite.IsChecked = netContext.Info.Info.goField.IsAcceptInvitation;
            } else if (s.type == ServerResponseType.log_new_user_succeed) {
                // Registration and login messages take the user name from the info object in the
                // response.
                MessageBox.Show(lang.NewUserRegSucceed_1(s.info.Info.uc.name));
            } else if (s.type == ServerResponseType.log_new_user_failure) {
                MessageBox.Show(lang.NewUserRegFailure_1(s.info.Info.uc.name));
            } else if (s.type == ServerResponseType.login_passwd_wrong) {
                MessageBox.Show(lang.LoginPasswdWrong_1(s.info.Info.uc.name));
            } else if (s.type == ServerResponseType.login_user_not_exist) {
                MessageBox.Show(lang.UserNotExist_1(s.info.Info.uc.name));
            } else if (s.type == ServerResponseType.logout_succeed) {
                LoginSucceed = false;
                netContext.Clear();
                Title = "";
                _mainGui.RemoveAllNetItem();
            } else if (s.type == ServerResponseType.color_ball_upload_grade_succeed) {

            } else if (s.type == ServerResponseType.color_ball_upload_grade_failure) {
                MessageBox.Show(lang.UpLoadFailure_1);
            } else if (s.type == ServerResponseType.color_ball_download_grade_succeed) {
                // Downloaded grades are shown under the logged-in user's name.
                _mainGui.ColorBallGrade(netContext.Info.Info.uc.name, s.colorBallAllGrade);
            } else if (s.type == ServerResponseType.color_ball_download_grade_failure) {
                MessageBox.Show(lang.DownLoadFailure_1);
            } else if (s.type == ServerResponseType.new_passwd_succeed) {
                MessageBox.Show(lang.ChangePasswdSucceed_1);
            } else if (s.type == ServerResponseType.new_passwd_failure_user_not_exist) {
                MessageBox.Show(lang.ChangePasswdFailure_UserDoNotExist_1);
            } else if (s.type == ServerResponseType.new_passwd_failure_user_old_passwd_wrong) {
                MessageBox.Show(lang.ChangePasswdFailure_OldPasswdWrong_1);
            } else if (s.type == ServerResponseType.one_user_login) {
                // Single-user and single-room events change the context one item at a time. A
                // break-line removes the user just as a logout does, and a break-line timeout
                // changes nothing.
                netContext.Add(s.oneUserLogin);
            } else if (s.type == ServerResponseType.one_user_logout) {
                netContext.RemoveUser(s.shareName);
            } else if (s.type == ServerResponseType.one_user_breakline) {
                netContext.RemoveUser(s.shareName);
            } else if (s.type == ServerResponseType.one_user_breakline_timeout) {
            } else if (s.type == ServerResponseType.one_room_created) {//要创建棋局
                netContext.Add(s.shareRoomInfoHead);
            } else if (s.type == ServerResponseType.one_room_end) {//要删除棋局
                netContext.RemoveRoom(s.shareRoomNumber);
                _mainGui.DelGameRoom(s.shareRoomNumber);
            } else if (s.type == ServerResponseType.enter_room) {//有人进入棋局
                netContext.EnterRoom(s.shareName, s.shareRoomNumber, s.shareRoomMemberCounter,s.shareRoomStatus,s.shareUserInGameCounter,s.shareUserSeeGameCounter);
                _mainGui.EnterRoom(netContext.SearchUser(s.shareName), s.shareRoomNumber);
            } else if (s.type == ServerResponseType.out_room) {//有人退出棋局
                netContext.QuitRoom(s.shareName, s.shareRoomNumber, s.shareRoomMemberCounter, s.shareRoomStatus, s.shareUserInGameCounter, s.shareUserSeeGameCounter);
                _mainGui.QuitRoom(s.shareName, s.shareRoomNumber);
                // When the leaving user is this user, the room panel is closed as well.
                if (s.shareName.Equals(netContext.UserName)){
                    _mainGui.DelGameRoom(s.shareRoomNumber);
                }
            } else if (s.type == ServerResponseType.room_data) {//打谱信息返回
                // Room data is stored in the context and opened as a game room with the open-rule
                // flag and netCommand.
                netContext.AddOpenedRoom(s.shareRoomInfo);
                _mainGui.AddGameRoom(s.shareRoomInfo, s.openRule,netCommand);
            } else if (s.type == ServerResponseType.message) {
                _mainGui.Message(s.shareMessage, s.shareRoomNumber, s.shareName);
            } else if (s.type == ServerResponseType.search_user_no_find) {
                MessageBox.Show(s.shareName + "  " + lang.NoExist_1);
            } else if (s.type == ServerResponseType.search_user_detail_result) {
                _mainGui.AddBlog(s.info);
            } else if (s.type == ServerResponseType.user_list) {
                // Full lists go to the Set methods and partial ones to the Update methods.
                netContext.SetUserList(s.userList);
            } else if (s.type == ServerResponseType.user_list_update) {
                //综合大厅信息更新
                netContext.UpdateUserList(s.userList);
            } else if (s.type == ServerResponseType.room_list) {
                netContext.SetRoomList(s.roomList);
            } else if (s.type == ServerResponseType.room_list_update) {
                netContext.UpdateRoomList(s.roomList);
            } else if (s.type == ServerResponseType.game_server_response) {
                // Game and color ball responses are passed on to their own handlers.
                GameServerResponseProcess(s);
            } else if (s.type == ServerResponseType.colorball_operation) {
                ColorBallOperationResponseProcess(s);
            } else if (s.type == ServerResponseType.qipu_page) {
                _mainGui.QipuPage(s.qipuPage);
            } else if (s.type == ServerResponseType.qipu_save_finished) {
                MessageBox.Show(lang.Save_QiPu_Finished);
            }
        }

        /// <summary>
        /// Receive loop run by getMessage. Each non-null response is posted to the UI dispatcher at
        /// Normal priority, so ServerResponseToGui always runs on the UI thread, in arrival order.
        /// </summary>
        private void messageProcess() {
            bool messageUpdateEnd = true; object messsageLock = new object();
            AutoResetEvent messageEvent = new AutoResetEvent(false);
            while (true) {
                // s is declared inside the loop, so each posted delegate captures its own response
                // and not a later one.
                ServerResponse s;
                s = netClient.get();
                // A null from get is skipped, and the loop calls get again.
                if (s == null) continue;
                bool updateEnd;
                lock (messsageLock) {
                    updateEnd = messageUpdateEnd;
                }
                // The thread waits on the event only when messageUpdateEnd reads false. Each
                // posted delegate sets the flag back to true and signals the event under the same
                // lock.
                if (!updateEnd) messageEvent.WaitOne();
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(delegate {
                    ServerResponseToGui(s);
                    lock (messsageLock) {
                        messageUpdateEnd = true;
                        messageEvent.Set();
                    }
                }));
            }
        }
    }
}
