namespace Views {
    
    
    /// <summary>
    /// CommentView
    /// </summary>
    public partial class CommentView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        
        
        #line 59 "..\..\..\src\Pie\Views\Comment\Comment.xaml"
        internal System.Windows.Controls.Image avatarImage;
        
        #line default
        #line hidden
        
        
        #line 66 "..\..\..\src\Pie\Views\Comment\Comment.xaml"
        internal System.Windows.Controls.Grid scoreGrid;
        
        #line default
        #line hidden
        
        
        #line 73 "..\..\..\src\Pie\Views\Comment\Comment.xaml"
        internal System.Windows.Controls.Grid statusGrid;
        
        #line default
        #line hidden
        
        
        #line 80 "..\..\..\src\Pie\Views\Comment\Comment.xaml"
        internal System.Windows.Controls.Grid reputationGrid;
        
        #line default
        #line hidden
        
        
        #line 101 "..\..\..\src\Pie\Views\Comment\Comment.xaml"
        internal System.Windows.Controls.TextBlock titleText;
        
        #line default
        #line hidden
        
        
        #line 115 "..\..\..\src\Pie\Views\Comment\Comment.xaml"
        internal System.Windows.Controls.StackPanel footerPanel;
        
        #line default
        #line hidden
        
        
        #line 122 "..\..\..\src\Pie\Views\Comment\Comment.xaml"
        internal System.Windows.Controls.TextBlock authorText;
        
        #line default
        #line hidden
        
        
        #line 137 "..\..\..\src\Pie\Views\Comment\Comment.xaml"
        internal System.Windows.Controls.StackPanel contentPanel;
        
        #line default
        #line hidden
        
        
        #line 140 "..\..\..\src\Pie\Views\Comment\Comment.xaml"
        internal System.Windows.Controls.TextBox commentBox;
        
        #line default
        #line hidden
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri(TelraRix.TrackerData.DecodeString2(306486698), System.UriKind.Relative);
            
            #line 1 "..\..\..\src\Pie\Views\Comment\Comment.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);
            
            #line default
            #line hidden
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
            this.avatarImage = ((System.Windows.Controls.Image)(target));
            return;
            case 2:
            this.scoreGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 3:
            this.statusGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 4:
            this.reputationGrid = ((System.Windows.Controls.Grid)(target));
            return;
            case 5:
            this.titleText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 6:
            this.footerPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 7:
            this.authorText = ((System.Windows.Controls.TextBlock)(target));
            return;
            case 8:
            this.contentPanel = ((System.Windows.Controls.StackPanel)(target));
            return;
            case 9:
            this.commentBox = ((System.Windows.Controls.TextBox)(target));
            return;
            }
            this._contentLoaded = true;
        }
    }
}
