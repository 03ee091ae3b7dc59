/*
 * Protocol Buffers message for an item record: string Id (field 1), int Type (field 2), string
 * ItemID (field 3) and int Quantity (field 4). Fields at their defaults, "" or 0, are skipped when
 * writing, sizing, hashing and merging, so a message with Quantity 0 cannot be told apart from one
 * where Quantity was never set. CalculateSize must match WriteTo byte for byte. Parsing goes
 * through MergeFrom(CodedInputStream) on a fresh instance.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace LocalProto {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class ItemRecordDataLocalPB : pb::IMessage<ItemRecordDataLocalPB> {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ItemRecordDataLocalPB() {
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ItemRecordDataLocalPB(ItemRecordDataLocalPB other) : this() {
          id_ = other.id_;
          type_ = other.type_;
          itemID_ = other.itemID_;
          quantity_ = other.quantity_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<ItemRecordDataLocalPB> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Index 3 must match this message's position among the LocalReflection file descriptor's
          // message types.
          get { return global::LocalProto.LocalReflection.Descriptor.MessageTypes[3]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ItemRecordDataLocalPB Clone() {
          return new ItemRecordDataLocalPB(this);
        }

        /// <summary>Field number for the "Id" field.</summary>
        public const int IdFieldNumber = 1;
        private string id_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Id {
          get { return id_; }
          set {
            // CheckNotNull throws on null, keeping Id non-null for the Length checks below;
            // ItemID's setter does the same.
            id_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Type" field.</summary>
        public const int TypeFieldNumber = 2;
        private int type_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Type {
          get { return type_; }
          set {
            type_ = value;
          }
        }

        /// <summary>Field number for the "ItemID" field.</summary>
        public const int ItemIDFieldNumber = 3;
        private string itemID_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ItemID {
          get { return itemID_; }
          set {
            itemID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Quantity" field.</summary>
        public const int QuantityFieldNumber = 4;
        private int quantity_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Quantity {
          get { return quantity_; }
          set {
            quantity_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          return Equals(other as ItemRecordDataLocalPB);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(ItemRecordDataLocalPB other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // Compares field by field by value; string inequality here compares content, not
          // references.
          if (Id != other.Id) return false;
          if (Type != other.Type) return false;
          if (ItemID != other.ItemID) return false;
          if (Quantity != other.Quantity) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          int hash = 1;
          // XORs in only non-default fields, so equal messages hash the same; different messages
          // can still collide.
          if (Id.Length != 0) hash ^= Id.GetHashCode();
          if (Type != 0) hash ^= Type.GetHashCode();
          if (ItemID.Length != 0) hash ^= ItemID.GetHashCode();
          if (Quantity != 0) hash ^= Quantity.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Id.Length != 0) {
            // Tags are the field number shifted left by 3 plus the wire type: 10 and 26 for the
            // length-delimited strings (fields 1 and 3), 16 and 32 for the varint ints (fields 2
            // and 4).
            output.WriteRawTag(10);
            output.WriteString(Id);
          }
          if (Type != 0) {
            output.WriteRawTag(16);
            output.WriteInt32(Type);
          }
          if (ItemID.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(ItemID);
          }
          if (Quantity != 0) {
            output.WriteRawTag(32);
            output.WriteInt32(Quantity);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          int size = 0;
          if (Id.Length != 0) {
            // A string costs its tag byte, a length varint and its UTF-8 bytes: Id "A1" adds 1 + 1
            // + 2 = 4.
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
          }
          if (Type != 0) {
            // Each int costs one tag byte plus its varint: Type 3 adds 2 bytes and Type 300 adds
            // 3. A negative value is encoded in 10 bytes, so Quantity -1 adds 11.
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
          }
          if (ItemID.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(ItemID);
          }
          if (Quantity != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Quantity);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(ItemRecordDataLocalPB other) {
          if (other == null) {
            return;
          }
          // Only non-default values overwrite, so merging in Quantity 0 or an empty ItemID leaves
          // the current value in place.
          if (other.Id.Length != 0) {
            Id = other.Id;
          }
          if (other.Type != 0) {
            Type = other.Type;
          }
          if (other.ItemID.Length != 0) {
            ItemID = other.ItemID;
          }
          if (other.Quantity != 0) {
            Quantity = other.Quantity;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // Reads tag by tag until ReadTag returns 0 at end of input; tags other than the four
          // known ones are skipped and dropped.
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
                Type = input.ReadInt32();
                break;
              }
              case 26: {
                ItemID = input.ReadString();
                break;
              }
              case 32: {
                // A later occurrence of the same tag overwrites the earlier value.
                Quantity = input.ReadInt32();
                break;
              }
            }
          }
        }

        /// <summary>
        /// Parser factory: each parse starts from an empty instance.
        /// </summary>
        private static readonly pb::MessageParser<ItemRecordDataLocalPB> _parser = new pb::MessageParser<ItemRecordDataLocalPB>(() => new ItemRecordDataLocalPB());
      }
}
