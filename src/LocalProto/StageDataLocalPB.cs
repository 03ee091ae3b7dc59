/*
 * Holds four text fields and a flag as a protobuf message and converts it to and from the protobuf
 * wire format. WriteTo and CalculateSize walk the fields in the same order and skip any field
 * still at its default (empty string or false), so a fresh message writes zero bytes.
 * MergeFrom(CodedInputStream) reads tags until the input ends and sets fields by tag, while
 * MergeFrom(StageDataLocalPB) copies only the other message's non-default fields. Equals and
 * GetHashCode use the same five fields, so equal messages hash alike.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace LocalProto {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class StageDataLocalPB : pb::IMessage<StageDataLocalPB> {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public StageDataLocalPB() {
        }

        /// <summary>
        /// Copy constructor behind Clone; strings are immutable, so sharing their references still
        /// gives a copy that changes apart from this one.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public StageDataLocalPB(StageDataLocalPB other) : this() {
          propertyId1_ = other.propertyId1_;
          propertyId2_ = other.propertyId2_;
          propertyId3_ = other.propertyId3_;
          propertyId4_ = other.propertyId4_;
          clear_ = other.clear_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<StageDataLocalPB> Parser { get { return _parser; } }

        /// <summary>
        /// Position 1 in the message list of LocalReflection's file descriptor; reflection and JSON
        /// formatting read field names from it.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::LocalProto.LocalReflection.Descriptor.MessageTypes[1]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public StageDataLocalPB Clone() {
          return new StageDataLocalPB(this);
        }

        /// <summary>Field number for the "PropertyId1" field.</summary>
        public const int PropertyId1FieldNumber = 1;
        /// <summary>
        /// Starts as "" and the setter throws on null, so the Length checks below never meet null;
        /// the same holds for the other three text fields.
        /// </summary>
        private string propertyId1_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PropertyId1 {
          get { return propertyId1_; }
          set {
            propertyId1_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "PropertyId2" field.</summary>
        public const int PropertyId2FieldNumber = 2;
        private string propertyId2_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PropertyId2 {
          get { return propertyId2_; }
          set {
            propertyId2_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "PropertyId3" field.</summary>
        public const int PropertyId3FieldNumber = 3;
        private string propertyId3_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PropertyId3 {
          get { return propertyId3_; }
          set {
            propertyId3_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "PropertyId4" field.</summary>
        public const int PropertyId4FieldNumber = 4;
        private string propertyId4_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PropertyId4 {
          get { return propertyId4_; }
          set {
            propertyId4_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Clear" field.</summary>
        public const int ClearFieldNumber = 5;
        /// <summary>
        /// Defaults to false, which is also the value left off the wire.
        /// </summary>
        private bool clear_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Clear {
          get { return clear_; }
          set {
            clear_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as StageDataLocalPB);
        }

        /// <summary>
        /// Null gives false and the same instance gives true before any field is read; otherwise
        /// all five fields must match, strings compared by value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(StageDataLocalPB other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (PropertyId1 != other.PropertyId1) return false;
          if (PropertyId2 != other.PropertyId2) return false;
          if (PropertyId3 != other.PropertyId3) return false;
          if (PropertyId4 != other.PropertyId4) return false;
          if (Clear != other.Clear) return false;
          return true;
        }

        /// <summary>
        /// Starts at 1 and XORs in the hash of each non-default field. Example: only Clear set
        /// gives 1 ^ true.GetHashCode() = 1 ^ 1 = 0; all defaults give 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          if (PropertyId1.Length != 0) hash ^= PropertyId1.GetHashCode();
          if (PropertyId2.Length != 0) hash ^= PropertyId2.GetHashCode();
          if (PropertyId3.Length != 0) hash ^= PropertyId3.GetHashCode();
          if (PropertyId4.Length != 0) hash ^= PropertyId4.GetHashCode();
          if (Clear != false) hash ^= Clear.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Each tag is the field number shifted left three bits plus the wire type: field 1 text
        /// gives 1&lt;&lt;3|2 = 10, field 4 gives 34, and the field 5 bool gives 5&lt;&lt;3|0 = 40.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (PropertyId1.Length != 0) {
            output.WriteRawTag(10);
            output.WriteString(PropertyId1);
          }
          if (PropertyId2.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(PropertyId2);
          }
          if (PropertyId3.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(PropertyId3);
          }
          if (PropertyId4.Length != 0) {
            output.WriteRawTag(34);
            output.WriteString(PropertyId4);
          }
          if (Clear != false) {
            output.WriteRawTag(40);
            output.WriteBool(Clear);
          }
        }

        /// <summary>
        /// Must match what WriteTo emits: one tag byte per field, plus a length prefix and UTF-8
        /// bytes for text, and one byte for the bool. Example: PropertyId1 "abc" with Clear true
        /// gives (1+1+3) + (1+1) = 7.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (PropertyId1.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(PropertyId1);
          }
          if (PropertyId2.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(PropertyId2);
          }
          if (PropertyId3.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(PropertyId3);
          }
          if (PropertyId4.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(PropertyId4);
          }
          if (Clear != false) {
            size += 1 + 1;
          }
          return size;
        }

        /// <summary>
        /// A null argument is ignored. Only non-default values are copied, so a merge cannot set a
        /// field back to "" or false; assign the property directly for that.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(StageDataLocalPB other) {
          if (other == null) {
            return;
          }
          if (other.PropertyId1.Length != 0) {
            PropertyId1 = other.PropertyId1;
          }
          if (other.PropertyId2.Length != 0) {
            PropertyId2 = other.PropertyId2;
          }
          if (other.PropertyId3.Length != 0) {
            PropertyId3 = other.PropertyId3;
          }
          if (other.PropertyId4.Length != 0) {
            PropertyId4 = other.PropertyId4;
          }
          if (other.Clear != false) {
            Clear = other.Clear;
          }
        }

        /// <summary>
        /// ReadTag returns 0 at end of input, which ends the loop. Tags other than 10, 18, 26, 34
        /// and 40 are skipped, including a known field sent with another wire type. A field seen
        /// twice keeps its last value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                PropertyId1 = input.ReadString();
                break;
              }
              case 18: {
                PropertyId2 = input.ReadString();
                break;
              }
              case 26: {
                PropertyId3 = input.ReadString();
                break;
              }
              case 34: {
                PropertyId4 = input.ReadString();
                break;
              }
              case 40: {
                Clear = input.ReadBool();
                break;
              }
            }
          }
        }

        /// <summary>
        /// Shared through Parser; the factory gives every parse its own fresh instance.
        /// </summary>
        private static readonly pb::MessageParser<StageDataLocalPB> _parser = new pb::MessageParser<StageDataLocalPB>(() => new StageDataLocalPB());
      }
}
