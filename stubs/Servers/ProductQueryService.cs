// Stand-in for the vendor's product query WCF service (POST …/welrinix.services.data.service/v1/productQuery.svc/$net,
// SOAP 1.2 in WCF's binary message encoding, as the add-ins' client factory binds to it): to a signed-in user it
// answers ExecuteProductQueryRequestStreamed with, for each requested identifier its data set holds, a row of the
// identifier's name, the identifier and the values of the requested fields (the binary-serialized operation response,
// the row count, then the rows, as the streamed reply is read). 401 without a token it issued.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ServiceModel.Channels;
using System.Xml;
using WELRINIX.Services.Common.Client.DataContract;

namespace Servers
{
    public class ProductQueryService
    {
        public const string ProductQueryPath = "/welrinix.services.data.service/v1/productQuery.svc/";

        private const string ContractNamespace = "http://tempuri.org/";
        private const string ActionPrefix = "http://tempuri.org/IProductQueryService/";
        private const string NameField = "IQ_COMPANY_NAME";

        private static readonly MessageEncoder Encoder = new BinaryMessageEncodingBindingElement().CreateMessageEncoderFactory().Encoder;

        private readonly SignInService signIn;
        private readonly DataSet data;

        public ProductQueryService(SignInService signIn, DataSet data)
        {
            this.signIn = signIn;
            this.data = data;
        }

        public void Handle(HttpListenerContext context)
        {
            string user = this.signIn.Authorize(context.Request);
            if (user == null)
            {
                ServerHost.Reply(context, HttpStatusCode.Unauthorized, "text/plain", "Sign in first");
                return;
            }

            Message request = Encoder.ReadMessage(context.Request.InputStream, int.MaxValue, context.Request.ContentType);
            string operation = request.Headers.Action.Substring(ActionPrefix.Length);
            byte[] result;
            using (XmlDictionaryReader body = request.GetReaderAtBodyContents())
            {
                body.ReadStartElement(operation, ContractNamespace);
                if (operation == "ExecuteProductQueryRequestStreamed")
                {
                    var query = (Query)new DataContractSerializer(typeof(Query), "request", ContractNamespace).ReadObject(body);
                    result = this.Answer(query.FunctionRequests.Single());
                }
                else
                {
                    ServerHost.Reply(context, HttpStatusCode.NotImplemented, "text/plain", operation + " is not served here");
                    return;
                }
            }

            Message reply = Message.CreateMessage(request.Version, ActionPrefix + operation + "Response", new ResultWriter(operation, result));
            reply.Headers.RelatesTo = request.Headers.MessageId;
            using (var buffer = new MemoryStream())
            {
                Encoder.WriteMessage(reply, buffer);
                context.Response.StatusCode = (int)HttpStatusCode.OK;
                context.Response.ContentType = Encoder.ContentType;
                context.Response.ContentLength64 = buffer.Length;
                buffer.WriteTo(context.Response.OutputStream);
                context.Response.Close();
            }
        }

        /// <summary>The streamed reply: the operation response, the row count and each row, one binary-serialized part after another.</summary>
        private byte[] Answer(Operation operation)
        {
            string[] fields = (operation.Fields ?? new FieldKey[0]).Select(f => f.Primary).ToArray();
            var rows = (operation.Keys ?? new string[0]).Where(this.data.HasIdentifier)
                .Select(key => new object[] { this.data.Get(key, NameField) ?? key, key }.Concat(fields.Select(f => this.data.Get(key, f))).ToArray())
                .ToArray();
            var headers = new[] { Header(0, NameField, "Entity Name", "varchar"), Header(1, "IQ_ID", "Identifier", "varchar") }
                .Concat(fields.Select((f, i) => Header(i + 2, f, f, rows.Any(r => r[i + 2] is double) ? "numeric" : "varchar")))
                .ToArray();
            var response = new ProductQueryOperationResponse { FunctionId = operation.FunctionId, HeaderInformation = headers };

            var formatter = new BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, response);
                formatter.Serialize(stream, rows.Length);
                foreach (object[] row in rows)
                {
                    formatter.Serialize(stream, row);
                }
                return stream.ToArray();
            }
        }

        private static FieldInformation Header(int ordinal, string item, string caption, string dataType)
        {
            return new FieldInformation { Ordinal = ordinal, KeyProductQueryItem = item, DisplayCaption = caption, DataType = dataType, RequestedColumn = ordinal > 1 };
        }

        /// <summary>The reply body as the client's contract reads it: the operation's response element around its result.</summary>
        private class ResultWriter : BodyWriter
        {
            private readonly string operation;
            private readonly byte[] stream;

            public ResultWriter(string operation, byte[] stream) : base(true)
            {
                this.operation = operation;
                this.stream = stream;
            }

            protected override void OnWriteBodyContents(XmlDictionaryWriter writer)
            {
                writer.WriteStartElement(this.operation + "Response", ContractNamespace);
                writer.WriteStartElement(this.operation + "Result", ContractNamespace);
                writer.WriteBase64(this.stream, 0, this.stream.Length);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        // The parts of the client's ProductQueryRequest the stand-in reads (the serializer skips the others).
        [DataContract(Name = "ProductQueryRequest", Namespace = "http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery")]
        private class Query
        {
            [DataMember(Name = "functionRequests")]
            public Operation[] FunctionRequests { get; set; }
        }

        [DataContract(Name = "ProductQueryOperationRequest", Namespace = "http://schemas.datacontract.org/2004/07/WELRINIX.Services.Data.Models.ProductQuery")]
        private class Operation
        {
            [DataMember(Name = "fields")]
            public FieldKey[] Fields { get; set; }

            [DataMember(Name = "functionId")]
            public long FunctionId { get; set; }

            [DataMember(Name = "keys")]
            public string[] Keys { get; set; }
        }
    }
}
