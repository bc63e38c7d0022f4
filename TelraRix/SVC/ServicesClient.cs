using System;
using System.IO;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;
using TelraRix.Definition;
using Xceed.Wpf.Toolkit;

namespace TelraRix.SVC
{
    [System.CodeDom.Compiler.GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public class ServicesClient : ClientBase<IServices>, IServices
    {
        public ServicesClient()
        {
        }

        public ServicesClient(string endpointConfigurationName)
            : base(endpointConfigurationName)
        {
        }

        public ServicesClient(string endpointConfigurationName, string remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public ServicesClient(string endpointConfigurationName, EndpointAddress remoteAddress)
            : base(endpointConfigurationName, remoteAddress)
        {
        }

        public ServicesClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public string Message(string message1)
        {
            return Channel.Message(message1);
        }

        public string Ping(string message)
        {
            return Channel.Ping(message);
        }

        public string Connect(string message)
        {
            return Channel.Connect(message);
        }

        public string GetAppVersionHistory(string message)
        {
            return Channel.GetAppVersionHistory(message);
        }

        public string CheckForDefinitionUpdates(string message)
        {
            return Channel.CheckForDefinitionUpdates(message);
        }

        public string GetDefinitionVersionHistory(string message)
        {
            return Channel.GetDefinitionVersionHistory(message);
        }

        public string GetDefinition(string message)
        {
            return Channel.GetDefinition(message);
        }

        public string GetSubscriptionOptions(string message)
        {
            return Channel.GetSubscriptionOptions(message);
        }

        public void Email(string message)
        {
            Channel.Email(message);
        }

        public void Email2(string message)
        {
            Channel.Email2(message);
        }

        public void EmailSite(string message)
        {
            Channel.EmailSite(message);
        }

        internal static WindowCollection GetWindows(Application application, int key1, int key2)
        {
            return application.Windows;
        }

        internal static long GetStreamLength(Stream stream, int key1, int key2)
        {
            return stream.Length;
        }

        internal static ChangePasswordResponses GetPasswordResponse(ChangePasswordResponse response, int key1, int key2)
        {
            return response.Response;
        }

        internal static Exception GetUnhandledException(DispatcherUnhandledExceptionEventArgs args, int key1, int key2)
        {
            return args.Exception;
        }

        internal static string ConcatenateStrings(string first, string second, string third, string fourth, int key1, int key2)
        {
            return first + second + third + fourth;
        }

        internal static int GetDay(ref DateTime date, int key1, int key2)
        {
            return date.Day;
        }

        internal static void AddClosedHandler(Window window, EventHandler handler, int key1, int key2)
        {
            window.Closed += handler;
        }

        internal static void SetMaxLength(TextBox textBox, int maxLength, int key1, int key2)
        {
            textBox.MaxLength = maxLength;
        }

        internal static void SetConnectType(ConnectRequest request, ConnectTypes connectType, int key1, int key2)
        {
            request.ConnectType = connectType;
        }

        internal static object GetSelectedValue(Selector selector, int key1, int key2)
        {
            return selector.SelectedValue;
        }

        internal static void SetTrVersion(GetAppVersionHistoryRequest request, Version2 version, int key1, int key2)
        {
            request.TRVersion = version;
        }

        internal static void SetSubject(EmailRequest request, string subject, int key1, int key2)
        {
            request.Subject = subject;
        }

        internal static Color GetSelectedColor(ColorPicker picker, int key1, int key2)
        {
            return picker.SelectedColor;
        }
    }
}
