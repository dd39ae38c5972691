/*
 * A window asks for a user name and password for uploading a grade and shows that grade in a
 * label. Both buttons hide the window rather than close it, so the caller can still read Ok,
 * UserName and Passwd afterwards. Ok is true only if send was the last button handler to run.
 */
using MyLang;
using System;
using System.Windows;
using System.Windows.Controls;

namespace netclient
{
    public partial class UpLoadGradeDialog : Window
    {
        //declare core variable        
        private bool _okFlag = false;
        private ColorBall.Grade2 grade;

        public UpLoadGradeDialog()
        {            
            InitializeComponent();
        }

        private void send(object sender, RoutedEventArgs e)
        {
            _okFlag = true;
            this.Hide();
         }
 
        private void canel(object sender, RoutedEventArgs e)
        {
            _okFlag = false;
            this.Hide();
        }

        public ColorBall.Grade2 Grade 
        {
            get { return grade; }
            // The label is refreshed only through this setter; a null grade or a null g throws
            // here.
            set { grade = value; _grade.Content ="成绩 "+grade.g.grade;
            }
        }

        public String UserName
        {
            get { return _nameData.Text; }
            set { _nameData.Text = value; }
        }
        public String Passwd
        {
            get { return _passwdData.Password; }
            set { _passwdData.Password = value; }
        }

        public Boolean Ok
        {
            get { return _okFlag; }
        }
    }
}
