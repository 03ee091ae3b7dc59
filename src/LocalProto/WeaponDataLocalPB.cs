/*
 * Holds one ownership flag as a protobuf message and converts it to and from the wire format. The
 * flag is written only when true, so a false flag serializes to zero bytes. Neither merge path can
 * set it back to false once it is true.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace LocalProto {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class WeaponDataLocalPB : pb::IMessage<WeaponDataLocalPB> {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public WeaponDataLocalPB() {
        }

        /// <summary>
        /// Copy constructor behind Clone; the single bool is copied by value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public WeaponDataLocalPB(WeaponDataLocalPB other) : this() {
          own_ = other.own_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<WeaponDataLocalPB> Parser { get { return _parser; } }

        /// <summary>
        /// Position 2 in LocalReflection's message list, after StageDataLocalPB at position 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          get { return global::LocalProto.LocalReflection.Descriptor.MessageTypes[2]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public WeaponDataLocalPB Clone() {
          return new WeaponDataLocalPB(this);
        }

        /// <summary>Field number for the "Own" field.</summary>
        public const int OwnFieldNumber = 1;
        /// <summary>
        /// Defaults to false, the value that is left off the wire.
        /// </summary>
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
          return Equals(other as WeaponDataLocalPB);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(WeaponDataLocalPB other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          if (Own != other.Own) return false;
          return true;
        }

        /// <summary>
        /// Gives 1 when Own is false, and 1 ^ true.GetHashCode() = 1 ^ 1 = 0 when it is true.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          if (Own != false) hash ^= Own.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Tag 8 is field 1 with wire type 0 (varint): 1&lt;&lt;3|0. A true flag therefore encodes
        /// as the two bytes 8 and 1.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Own != false) {
            output.WriteRawTag(8);
            output.WriteBool(Own);
          }
        }

        /// <summary>
        /// Two bytes when Own is true (tag and value), zero otherwise, matching WriteTo.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Own != false) {
            size += 1 + 1;
          }
          return size;
        }

        /// <summary>
        /// A null source, or one whose Own is false, leaves this message unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(WeaponDataLocalPB other) {
          if (other == null) {
            return;
          }
          if (other.Own != false) {
            Own = other.Own;
          }
        }

        /// <summary>
        /// Reads tags until ReadTag returns 0 at end of input. Any tag other than 8 is skipped, and
        /// a repeated Own keeps its last value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                input.SkipLastField();
                break;
              case 8: {
                Own = input.ReadBool();
                break;
              }
            }
          }
        }

        private static readonly pb::MessageParser<WeaponDataLocalPB> _parser = new pb::MessageParser<WeaponDataLocalPB>(() => new WeaponDataLocalPB());
      }
}
