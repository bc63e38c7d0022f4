namespace TelraRix.SVC {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="SVC.IServices")]
    public interface IServices {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServices/Message", ReplyAction="http://tempuri.org/IServices/MessageResponse")]
        string Message([System.ServiceModel.MessageParameterAttribute(Name="message")] string message1);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServices/Ping", ReplyAction="http://tempuri.org/IServices/PingResponse")]
        string Ping(string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServices/Connect", ReplyAction="http://tempuri.org/IServices/ConnectResponse")]
        string Connect(string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServices/GetAppVersionHistory", ReplyAction="http://tempuri.org/IServices/GetAppVersionHistoryResponse")]
        string GetAppVersionHistory(string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServices/CheckForDefinitionUpdates", ReplyAction="http://tempuri.org/IServices/CheckForDefinitionUpdatesResponse")]
        string CheckForDefinitionUpdates(string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServices/GetDefinitionVersionHistory", ReplyAction="http://tempuri.org/IServices/GetDefinitionVersionHistoryResponse")]
        string GetDefinitionVersionHistory(string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServices/GetDefinition", ReplyAction="http://tempuri.org/IServices/GetDefinitionResponse")]
        string GetDefinition(string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServices/GetSubscriptionOptions", ReplyAction="http://tempuri.org/IServices/GetSubscriptionOptionsResponse")]
        string GetSubscriptionOptions(string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServices/Email", ReplyAction="http://tempuri.org/IServices/EmailResponse")]
        void Email(string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServices/Email2", ReplyAction="http://tempuri.org/IServices/Email2Response")]
        void Email2(string message);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServices/EmailSite", ReplyAction="http://tempuri.org/IServices/EmailSiteResponse")]
        void EmailSite(string message);
    }
}
