using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.IO;
using System.Net;
using System.Reflection;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using Microsoft.CSharp;

namespace AUpdaterCommon
{
    /// <summary>
    /// Calls a method of an ASMX web service by name: the service's WSDL is read from
    /// pUrl + "?WSDL", a SOAP client proxy is generated and compiled from it, and the method is
    /// invoked on an instance of the proxy class named pServiceName. The result object is returned
    /// as the proxy gives it (callers read it by property index).
    /// </summary>
    public static class WsProxy
    {
        public static object CallWebService(string pUrl, string pUser, string pPassword, string pServiceName, string pMethodName, object[] pArgs)
        {
            ICredentials credentials = (pUser != "") ? new NetworkCredential(pUser, pPassword) : CredentialCache.DefaultCredentials;

            // Read the service description
            ServiceDescription description = null;
            using (WebClient client = new WebClient())
            {
                client.Credentials = credentials;
                using (Stream stream = client.OpenRead(pUrl + "?WSDL"))
                {
                    description = ServiceDescription.Read(stream);
                }
            }

            // Generate the client proxy
            ServiceDescriptionImporter importer = new ServiceDescriptionImporter();
            importer.ProtocolName = "Soap";
            importer.AddServiceDescription(description, null, null);
            importer.Style = ServiceDescriptionImportStyle.Client;
            importer.CodeGenerationOptions = System.Xml.Serialization.CodeGenerationOptions.GenerateProperties;

            CodeNamespace nameSpace = new CodeNamespace();
            CodeCompileUnit unit = new CodeCompileUnit();
            unit.Namespaces.Add(nameSpace);
            ServiceDescriptionImportWarnings warnings = importer.Import(nameSpace, unit);
            if (warnings != 0 && warnings != ServiceDescriptionImportWarnings.OptionalExtensionsIgnored)
            {
                throw new InvalidOperationException("WSDL of " + pUrl + " could not be imported: " + warnings.ToString());
            }

            // Compile it
            CompilerParameters parameters = new CompilerParameters(new string[] { "System.dll", "System.Xml.dll", "System.Web.Services.dll" });
            parameters.GenerateInMemory = true;
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromDom(parameters, unit);
            if (results.Errors.HasErrors)
            {
                throw new InvalidOperationException("Proxy of " + pUrl + " could not be compiled: " + results.Errors[0].ErrorText);
            }

            // Call the method
            SoapHttpClientProtocol proxy = (SoapHttpClientProtocol)results.CompiledAssembly.CreateInstance(pServiceName);
            proxy.Url = pUrl;
            proxy.Credentials = credentials;
            MethodInfo method = proxy.GetType().GetMethod(pMethodName);
            return method.Invoke(proxy, pArgs);
        }
    }
}
