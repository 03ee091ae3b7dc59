/*
 * Protocol Buffers message holding a string Id (field 1) and a bool Own (field 2), with copying,
 * equality, hashing, binary writing, size calculation and merging. The default values "" and false
 * are never written, merged or hashed, so an instance with both defaults serializes to zero bytes.
 * WriteTo and CalculateSize must follow the same conditions and tags. The parser builds an empty
 * instance and fills it through MergeFrom(CodedInputStream).
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace LocalProto {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class EquipDataLocalPB : pb::IMessage<EquipDataLocalPB> {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public EquipDataLocalPB() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public EquipDataLocalPB(EquipDataLocalPB other) : this() {
          id_ = other.id_;
          own_ = other.own_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<EquipDataLocalPB> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 4 must match this message's position among the message types of the
          // LocalReflection file descriptor.
          get { return global::LocalProto.LocalReflection.Descriptor.MessageTypes[4]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public EquipDataLocalPB Clone() {
          return new EquipDataLocalPB(this);
        }

        /// <summary>Field number for the "Id" field.</summary>
        public const int IdFieldNumber = 1;
        private string id_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Id {
          get { return id_; }
          set {
            // CheckNotNull throws on null, so Id is never null and the Id.Length checks below
            // cannot fail on it.
            id_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Own" field.</summary>
        public const int OwnFieldNumber = 2;
        private bool own_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Own {
          get { return own_; }
          set {
            own_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as EquipDataLocalPB);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(EquipDataLocalPB other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Id != other.Id) return false;
          if (Own != other.Own) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // Starts at 1 and XORs in only non-default fields, matching what is serialized.
          if (Id.Length != 0) hash ^= Id.GetHashCode();
          if (Own != false) hash ^= Own.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Id.Length != 0) {
            // Tag 10 is field 1 shifted left by 3 with wire type 2 (length-delimited); tag 16
            // below is field 2 with wire type 0 (varint).
            output.WriteRawTag(10);
            output.WriteString(Id);
          }
          if (Own != false) {
            output.WriteRawTag(16);
            output.WriteBool(Own);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Id.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
          }
          if (Own != false) {
            // One tag byte plus one byte for the bool varint, so Id "ab" with Own true needs 1 + 3
            // + 2 = 6 bytes in all.
            size += 1 + 1;
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(EquipDataLocalPB other) {
          if (other == null) {
            return;
          }
          // Only non-default values overwrite, so merging in a message whose Own is false never
          // clears Own.
          if (other.Id.Length != 0) {
            Id = other.Id;
          }
          if (other.Own != false) {
            Own = other.Own;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // ReadTag returns 0 at end of input; unknown tags are skipped and not kept.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 10: {
                Id = input.ReadString();
                break;
              }
              case 16: {
                Own = input.ReadBool();
                break;
              }
            }
          }
        }

        private static readonly pb::MessageParser<EquipDataLocalPB> _parser = new pb::MessageParser<EquipDataLocalPB>(() => new EquipDataLocalPB());
      }
}
