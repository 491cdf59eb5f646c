namespace VBTools.My {
    
    [Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "10.0.0.0")]
    internal static class MyProject
    {
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::Microsoft.VisualBasic.MyGroupCollectionAttribute("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
        internal sealed class MyWebServices
        {
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override bool Equals(object o)
            {
                return base.Equals(o);
            }
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal new global::System.Type GetType()
            {
                return typeof(global::VBTools.My.MyProject.MyWebServices);
            }
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override string ToString()
            {
                return base.ToString();
            }

            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            private static T Create__Instance__<T>(T instance) where T : new()
            {
                if ((object)instance == null)
                {
                    return new T();
                }
                return instance;
            }

            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            private void Dispose__Instance__<T>(ref T instance)
            {
                instance = default(T);
            }
        }
        
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Runtime.InteropServices.ComVisible(false)]
        internal sealed class ThreadSafeObjectProvider<T> where T : new()
        {
            readonly global::Microsoft.VisualBasic.MyServices.Internal.ContextValue<T> m_Context =
                new global::Microsoft.VisualBasic.MyServices.Internal.ContextValue<T>();
            
            internal T GetInstance
            {
                [global::System.Diagnostics.DebuggerHiddenAttribute()]
                get
                {
                    T instance = m_Context.Value;
                    if ((object)instance == null) {
                        instance = new T();
                        m_Context.Value = instance;
                    }
                    return instance;
                }
            }
        }

        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Computer")]
        [global::System.Diagnostics.DebuggerHiddenAttribute()]
        internal static global::VBTools.My.MyComputer Computer
        {
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            get
            {
                return global::VBTools.My.MyProject.m_ComputerObjectProvider.GetInstance;
            }
        }
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Application")]
        [global::System.Diagnostics.DebuggerHiddenAttribute()]
        internal static global::VBTools.My.MyApplication Application
        {
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            get
            {
                return global::VBTools.My.MyProject.m_AppObjectProvider.GetInstance;
            }
        }
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.User")]
        [global::System.Diagnostics.DebuggerHiddenAttribute()]
        internal static global::Microsoft.VisualBasic.ApplicationServices.User User
        {
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            get
            {
                return global::VBTools.My.MyProject.m_UserObjectProvider.GetInstance;
            }
        }
        
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.WebServices")]
        [global::System.Diagnostics.DebuggerHiddenAttribute()]
        internal static global::VBTools.My.MyProject.MyWebServices WebServices
        {
            [global::System.Diagnostics.DebuggerHiddenAttribute()]
            get
            {
                return global::VBTools.My.MyProject.m_MyWebServicesObjectProvider.GetInstance;
            }
        }

        static readonly global::VBTools.My.MyProject.ThreadSafeObjectProvider<global::VBTools.My.MyComputer> m_ComputerObjectProvider =
            new global::VBTools.My.MyProject.ThreadSafeObjectProvider<global::VBTools.My.MyComputer>();
        
        static readonly global::VBTools.My.MyProject.ThreadSafeObjectProvider<global::VBTools.My.MyApplication> m_AppObjectProvider =
            new global::VBTools.My.MyProject.ThreadSafeObjectProvider<global::VBTools.My.MyApplication>();
        
        static readonly global::VBTools.My.MyProject.ThreadSafeObjectProvider<global::Microsoft.VisualBasic.ApplicationServices.User> m_UserObjectProvider =
            new global::VBTools.My.MyProject.ThreadSafeObjectProvider<global::Microsoft.VisualBasic.ApplicationServices.User>();
        
        static readonly global::VBTools.My.MyProject.ThreadSafeObjectProvider<global::VBTools.My.MyProject.MyWebServices> m_MyWebServicesObjectProvider =
            new global::VBTools.My.MyProject.ThreadSafeObjectProvider<global::VBTools.My.MyProject.MyWebServices>();
    }
}
