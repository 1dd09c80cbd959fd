/*
 * Plugs compression into data-contract serialization. FunctionResponse[], FunctionRequest[],
 * List<ProductQueryOperationResponse> and ProductQueryOperationResponse[] are declared as
 * CompressedPayload, then compressed on the way out and expanded on the way in through
 * CompressedPayloadUtility, using the version fixed at construction. The import and custom-data
 * members do nothing.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.CodeDom;

namespace WELRINIX.Services.Common.Client.DataContract {
    public class CompressionDataContractSurrogate : IDataContractSurrogate 
    {

        readonly CompressedPayloadVersion version;

        public CompressionDataContractSurrogate(CompressedPayloadVersion version) {
            this.version = version;
        }

        public object GetCustomDataToExport(Type clrType, Type dataContractType) {
            return null;
        }

        public object GetCustomDataToExport(System.Reflection.MemberInfo memberInfo, Type dataContractType) 
        {
            return null;
        }

        /// <summary>
        /// Mapping a type to CompressedPayload is what makes the serializer call
        /// GetObjectToSerialize with that target type; every other type maps to itself.
        /// </summary>
        public Type GetDataContractType(Type type) {
            if (type == typeof(FunctionResponse[])) {
                return typeof(CompressedPayload);
            }
            if (type == typeof(FunctionRequest[])) {
                return typeof(CompressedPayload);
            }
            if (type == typeof(List<ProductQueryOperationResponse>)) {
                return typeof(CompressedPayload);
            }
            if (type == typeof(ProductQueryOperationResponse[])) {
                return typeof(CompressedPayload);
            }
            
            return type;
        }

        public object GetObjectToSerialize(object obj, Type targetType) {
            if (targetType == typeof(CompressedPayload)) {
               // Inside Compress, only FunctionResponse[] gets the condensed form; the other three
               // mapped types take its plain text-XML path whatever the version.
               return CompressedPayloadUtility.Compress(version, obj);
            }
            return obj;
        }

        public object GetDeserializedObject(object obj, Type targetType) {
            // targetType is the declared type, such as FunctionResponse[], which Decompress uses
            // to pick its branch; null or any object that is not a payload passes through.
            if (obj != null && obj.GetType() == typeof(CompressedPayload)) {
                return CompressedPayloadUtility.Decompress(version, targetType, (CompressedPayload)obj);
            }
            return obj;
        }

        public void GetKnownCustomDataTypes(System.Collections.ObjectModel.Collection<Type> customDataTypes) { }

        public Type GetReferencedTypeOnImport(string typeName, string typeNamespace, object customData) { return null; }

        public CodeTypeDeclaration ProcessImportedType(CodeTypeDeclaration typeDeclaration, CodeCompileUnit compileUnit) {
            return typeDeclaration;
        }

    }
}
