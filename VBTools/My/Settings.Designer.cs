namespace VBTools.My {
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal sealed class MySettings : global::System.Configuration.ApplicationSettingsBase {
        
        private static MySettings defaultInstance = ((MySettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings())));
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public MySettings() {
        }
        
        public static MySettings Default {
            get {
                return defaultInstance;
            }
        }
    }
}

namespace VBTools.My {
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
    internal sealed partial class InternalXmlHelper {
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private InternalXmlHelper() {
        }
        
        public static string get_Value(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source) {
            foreach (global::System.Xml.Linq.XElement element in source) {
                return element.Value;
            }
            return null;
        }
        
        public static void set_Value(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source, string value) {
            foreach (global::System.Xml.Linq.XElement element in source) {
                element.Value = value;
                break;
            }
        }
        
        public static string get_AttributeValue(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source, global::System.Xml.Linq.XName name) {
            foreach (global::System.Xml.Linq.XElement element in source) {
                return (string)element.Attribute(name);
            }
            return null;
        }
        
        public static void set_AttributeValue(global::System.Collections.Generic.IEnumerable<global::System.Xml.Linq.XElement> source, global::System.Xml.Linq.XName name, string value) {
            foreach (global::System.Xml.Linq.XElement element in source) {
                element.SetAttributeValue(name, value);
                break;
            }
        }
        
        public static string get_AttributeValue(global::System.Xml.Linq.XElement source, global::System.Xml.Linq.XName name) {
            return (string)source.Attribute(name);
        }
        
        public static void set_AttributeValue(global::System.Xml.Linq.XElement source, global::System.Xml.Linq.XName name, string value) {
            source.SetAttributeValue(name, value);
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::System.Xml.Linq.XAttribute CreateAttribute(global::System.Xml.Linq.XName name, object value) {
            if ((value == null)) {
                return null;
            }
            return new global::System.Xml.Linq.XAttribute(name, global::System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(value));
        }
        

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::System.Xml.Linq.XAttribute CreateNamespaceAttribute(global::System.Xml.Linq.XName name, global::System.Xml.Linq.XNamespace ns) {
            global::System.Xml.Linq.XAttribute attr = new global::System.Xml.Linq.XAttribute(name, ns.NamespaceName);
            attr.AddAnnotation(ns);
            return attr;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        private sealed class RemoveNamespaceAttributesClosure {
            
            private readonly string[] m_inScopePrefixes;
            
            private readonly global::System.Xml.Linq.XNamespace[] m_inScopeNs;
            
            private readonly global::System.Collections.Generic.List<global::System.Xml.Linq.XAttribute> m_attributes;
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal RemoveNamespaceAttributesClosure(string[] inScopePrefixes, global::System.Xml.Linq.XNamespace[] inScopeNs, global::System.Collections.Generic.List<global::System.Xml.Linq.XAttribute> attributes) {
                this.m_inScopePrefixes = inScopePrefixes;
                this.m_inScopeNs = inScopeNs;
                this.m_attributes = attributes;
            }
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal global::System.Xml.Linq.XElement ProcessXElement(global::System.Xml.Linq.XElement elem) {
                return VBTools.My.InternalXmlHelper.RemoveNamespaceAttributes(this.m_inScopePrefixes, this.m_inScopeNs, this.m_attributes, elem);
            }
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal object ProcessObject(object obj) {
                global::System.Xml.Linq.XElement elem = obj as global::System.Xml.Linq.XElement;
                if ((elem != null)) {
                    return VBTools.My.InternalXmlHelper.RemoveNamespaceAttributes(this.m_inScopePrefixes, this.m_inScopeNs, this.m_attributes, elem);
                }
                return obj;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static object RemoveNamespaceAttributes(string[] inScopePrefixes, global::System.Xml.Linq.XNamespace[] inScopeNs, global::System.Collections.Generic.List<global::System.Xml.Linq.XAttribute> attributes, object obj) {
            if ((obj != null)) {
                global::System.Xml.Linq.XElement elem = obj as global::System.Xml.Linq.XElement;
                if ((elem != null)) {
                    return VBTools.My.InternalXmlHelper.RemoveNamespaceAttributes(inScopePrefixes, inScopeNs, attributes, elem);
                }
                global::System.Collections.IEnumerable items = obj as global::System.Collections.IEnumerable;
                if ((items != null)) {
                    return VBTools.My.InternalXmlHelper.RemoveNamespaceAttributes(inScopePrefixes, inScopeNs, attributes, items);
                }
            }
            return obj;
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public static global::System.Xml.Linq.XElement RemoveNamespaceAttributes(string[] inScopePrefixes, global::System.Xml.Linq.XNamespace[] inScopeNs, global::System.Collections.Generic.List<global::System.Xml.Linq.XAttribute> attributes, global::System.Xml.Linq.XElement e) {
            if ((e != null)) {
                global::System.Xml.Linq.XAttribute attr = e.FirstAttribute;
                while ((attr != null)) {
                    global::System.Xml.Linq.XAttribute nextattr = attr.NextAttribute;
                    if (attr.IsNamespaceDeclaration) {
                        global::System.Xml.Linq.XNamespace ns = attr.Annotation<global::System.Xml.Linq.XNamespace>();
                        string id = attr.Name.LocalName;
                        if ((ns != null)) {
                            if (((inScopePrefixes != null) 
                                        && (inScopeNs != null))) {
                                int i = 0;
                                int loopTo = (inScopePrefixes.Length - 1);
                                for (i = 0; (i <= loopTo); i++) {
                                    string prefix = inScopePrefixes[i];
                                    global::System.Xml.Linq.XNamespace scopedNs = inScopeNs[i];
                                    if (id.Equals(prefix)) {
                                        if ((ns == scopedNs)) {
                                            attr.Remove();
                                        }
                                        attr = null;
                                        break;
                                    }
                                }
                            }
                            if ((attr != null)) {
                                if ((attributes != null)) {
                                    int i = 0;
                                    int loopTo1 = (attributes.Count - 1);
                                    for (i = 0; (i <= loopTo1); i++) {
                                        global::System.Xml.Linq.XAttribute a = attributes[i];
                                        string localname = a.Name.LocalName;
                                        global::System.Xml.Linq.XNamespace definingns = a.Annotation<global::System.Xml.Linq.XNamespace>();
                                        if ((definingns != null)) {
                                            if (id.Equals(localname)) {
                                                if ((ns == definingns)) {
                                                    attr.Remove();
                                                }
                                                attr = null;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if ((attr != null)) {
                                    attr.Remove();
                                    attributes.Add(attr);
                                }
                            }
                        }
                    }
                    attr = nextattr;
                }
            }
            return e;
        }
    }
}
