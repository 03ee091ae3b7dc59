/*
 * Holds a local profile record of eleven fields, nine strings and two 32-bit integers, and reads
 * and writes it in the Protocol Buffers wire format through Google.Protobuf. A field is written,
 * sized or merged only when it differs from its default of "" or 0. WriteTo, CalculateSize and
 * both MergeFrom methods keep that rule and the same field order. Parser builds empty instances
 * that the library fills through MergeFrom(CodedInputStream). Clone, Equals and GetHashCode cover
 * all eleven fields.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;

namespace LocalProto {
      [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
      public sealed class ProfileLocalPB : pb::IMessage<ProfileLocalPB> {

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfileLocalPB() {
        }

        /// <summary>
        /// Copies each field by assignment. The strings are immutable and the rest are ints, so the
        /// copy shares nothing that could change under the other instance.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfileLocalPB(ProfileLocalPB other) : this() {
          id_ = other.id_;
          hadWeaponId_ = other.hadWeaponId_;
          hadEquipId_ = other.hadEquipId_;
          weaponId_ = other.weaponId_;
          equipId_ = other.equipId_;
          receivedId_ = other.receivedId_;
          mainMissionProgress_ = other.mainMissionProgress_;
          branchMissionProgress_ = other.branchMissionProgress_;
          propertyId_ = other.propertyId_;
          gold_ = other.gold_;
          adsCount_ = other.adsCount_;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pb::MessageParser<ProfileLocalPB> Parser { get { return _parser; } }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static pbr::MessageDescriptor Descriptor {
          // Takes the first message type of LocalReflection's file descriptor. Reflection-based
          // code such as JsonFormatter reads field names and numbers from it.
          get { return global::LocalProto.LocalReflection.Descriptor.MessageTypes[0]; }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        pbr::MessageDescriptor pb::IMessage.Descriptor {
          get { return Descriptor; }
        }

        /// <summary>
        /// Clone goes through the copy constructor above, so it has the same field-by-field
        /// semantics.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public ProfileLocalPB Clone() {
          return new ProfileLocalPB(this);
        }

        /// <summary>Field number for the "Id" field.</summary>
        public const int IdFieldNumber = 1;
        /// <summary>
        /// Every string field starts as "" and its setter rejects null, so the .Length checks in
        /// the methods below never meet null.
        /// </summary>
        private string id_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string Id {
          get { return id_; }
          set {
            // CheckNotNull throws ArgumentNullException on null. To clear a field, set it to "".
            id_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "HadWeaponId" field.</summary>
        public const int HadWeaponIdFieldNumber = 2;
        private string hadWeaponId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string HadWeaponId {
          get { return hadWeaponId_; }
          set {
            hadWeaponId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "HadEquipId" field.</summary>
        public const int HadEquipIdFieldNumber = 3;
        private string hadEquipId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string HadEquipId {
          get { return hadEquipId_; }
          set {
            hadEquipId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "WeaponId" field.</summary>
        public const int WeaponIdFieldNumber = 4;
        private string weaponId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string WeaponId {
          get { return weaponId_; }
          set {
            weaponId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "EquipId" field.</summary>
        public const int EquipIdFieldNumber = 5;
        private string equipId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string EquipId {
          get { return equipId_; }
          set {
            equipId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "ReceivedId" field.</summary>
        public const int ReceivedIdFieldNumber = 6;
        private string receivedId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string ReceivedId {
          get { return receivedId_; }
          set {
            receivedId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "MainMissionProgress" field.</summary>
        public const int MainMissionProgressFieldNumber = 7;
        private string mainMissionProgress_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string MainMissionProgress {
          get { return mainMissionProgress_; }
          set {
            mainMissionProgress_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "BranchMissionProgress" field.</summary>
        public const int BranchMissionProgressFieldNumber = 8;
        private string branchMissionProgress_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string BranchMissionProgress {
          get { return branchMissionProgress_; }
          set {
            branchMissionProgress_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "PropertyId" field.</summary>
        public const int PropertyIdFieldNumber = 9;
        private string propertyId_ = "";
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public string PropertyId {
          get { return propertyId_; }
          set {
            propertyId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
          }
        }

        /// <summary>Field number for the "Gold" field.</summary>
        public const int GoldFieldNumber = 10;
        /// <summary>
        /// The int fields default to 0 and accept any value, negative included.
        /// </summary>
        private int gold_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int Gold {
          get { return gold_; }
          set {
            gold_ = value;
          }
        }

        /// <summary>Field number for the "AdsCount" field.</summary>
        public const int AdsCountFieldNumber = 11;
        private int adsCount_;
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int AdsCount {
          get { return adsCount_; }
          set {
            adsCount_ = value;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override bool Equals(object other) {
          // The as cast yields null for an object of another type, and the typed overload returns
          // false for null.
          return Equals(other as ProfileLocalPB);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public bool Equals(ProfileLocalPB other) {
          if (ReferenceEquals(other, null)) {
            return false;
          }
          if (ReferenceEquals(other, this)) {
            return true;
          }
          // String != compares content ordinally, so two separately built messages with the same
          // text are equal.
          if (Id != other.Id) return false;
          if (HadWeaponId != other.HadWeaponId) return false;
          if (HadEquipId != other.HadEquipId) return false;
          if (WeaponId != other.WeaponId) return false;
          if (EquipId != other.EquipId) return false;
          if (ReceivedId != other.ReceivedId) return false;
          if (MainMissionProgress != other.MainMissionProgress) return false;
          if (BranchMissionProgress != other.BranchMissionProgress) return false;
          if (PropertyId != other.PropertyId) return false;
          if (Gold != other.Gold) return false;
          if (AdsCount != other.AdsCount) return false;
          return true;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetHashCode() {
          // Starts at 1 and XORs in the hash of each non-default field. An all-default message
          // therefore hashes to 1, and messages that Equals calls equal get equal hashes.
          int hash = 1;
          if (Id.Length != 0) hash ^= Id.GetHashCode();
          if (HadWeaponId.Length != 0) hash ^= HadWeaponId.GetHashCode();
          if (HadEquipId.Length != 0) hash ^= HadEquipId.GetHashCode();
          if (WeaponId.Length != 0) hash ^= WeaponId.GetHashCode();
          if (EquipId.Length != 0) hash ^= EquipId.GetHashCode();
          if (ReceivedId.Length != 0) hash ^= ReceivedId.GetHashCode();
          if (MainMissionProgress.Length != 0) hash ^= MainMissionProgress.GetHashCode();
          if (BranchMissionProgress.Length != 0) hash ^= BranchMissionProgress.GetHashCode();
          if (PropertyId.Length != 0) hash ^= PropertyId.GetHashCode();
          if (Gold != 0) hash ^= Gold.GetHashCode();
          if (AdsCount != 0) hash ^= AdsCount.GetHashCode();
          return hash;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override string ToString() {
          // Gives the message as JSON text through the library's diagnostic formatter.
          return pb::JsonFormatter.ToDiagnosticString(this);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void WriteTo(pb::CodedOutputStream output) {
          if (Id.Length != 0) {
            // Tag 10 is field 1 shifted left three bits plus wire type 2 (length-delimited). The
            // string follows as a length prefix and UTF-8 bytes. Each later string tag adds 8: 18,
            // 26, up to 74 for field 9.
            output.WriteRawTag(10);
            output.WriteString(Id);
          }
          if (HadWeaponId.Length != 0) {
            output.WriteRawTag(18);
            output.WriteString(HadWeaponId);
          }
          if (HadEquipId.Length != 0) {
            output.WriteRawTag(26);
            output.WriteString(HadEquipId);
          }
          if (WeaponId.Length != 0) {
            output.WriteRawTag(34);
            output.WriteString(WeaponId);
          }
          if (EquipId.Length != 0) {
            output.WriteRawTag(42);
            output.WriteString(EquipId);
          }
          if (ReceivedId.Length != 0) {
            output.WriteRawTag(50);
            output.WriteString(ReceivedId);
          }
          if (MainMissionProgress.Length != 0) {
            output.WriteRawTag(58);
            output.WriteString(MainMissionProgress);
          }
          if (BranchMissionProgress.Length != 0) {
            output.WriteRawTag(66);
            output.WriteString(BranchMissionProgress);
          }
          if (PropertyId.Length != 0) {
            output.WriteRawTag(74);
            output.WriteString(PropertyId);
          }
          if (Gold != 0) {
            // Tag 80 is field 10 shifted left three bits with wire type 0 (varint). A negative
            // Gold takes ten bytes as a varint.
            output.WriteRawTag(80);
            output.WriteInt32(Gold);
          }
          if (AdsCount != 0) {
            // Tag 88 is field 11, also a varint.
            output.WriteRawTag(88);
            output.WriteInt32(AdsCount);
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public int CalculateSize() {
          // Must give exactly the byte count WriteTo produces. The 1 is the one-byte tag, which is
          // enough because every field number is below 16. For example, Id "p1" and Gold 300 give
          // 1+1+2 = 4 and 1+2 = 3, a total of 7.
          int size = 0;
          if (Id.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(Id);
          }
          if (HadWeaponId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(HadWeaponId);
          }
          if (HadEquipId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(HadEquipId);
          }
          if (WeaponId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(WeaponId);
          }
          if (EquipId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(EquipId);
          }
          if (ReceivedId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(ReceivedId);
          }
          if (MainMissionProgress.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(MainMissionProgress);
          }
          if (BranchMissionProgress.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(BranchMissionProgress);
          }
          if (PropertyId.Length != 0) {
            size += 1 + pb::CodedOutputStream.ComputeStringSize(PropertyId);
          }
          if (Gold != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(Gold);
          }
          if (AdsCount != 0) {
            size += 1 + pb::CodedOutputStream.ComputeInt32Size(AdsCount);
          }
          return size;
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(ProfileLocalPB other) {
          // Merging from null leaves this message unchanged.
          if (other == null) {
            return;
          }
          // Only non-default values overwrite, so a merge can never reset a field to "" or 0. If
          // this Gold is 50 and other's is 0, Gold stays 50.
          if (other.Id.Length != 0) {
            Id = other.Id;
          }
          if (other.HadWeaponId.Length != 0) {
            HadWeaponId = other.HadWeaponId;
          }
          if (other.HadEquipId.Length != 0) {
            HadEquipId = other.HadEquipId;
          }
          if (other.WeaponId.Length != 0) {
            WeaponId = other.WeaponId;
          }
          if (other.EquipId.Length != 0) {
            EquipId = other.EquipId;
          }
          if (other.ReceivedId.Length != 0) {
            ReceivedId = other.ReceivedId;
          }
          if (other.MainMissionProgress.Length != 0) {
            MainMissionProgress = other.MainMissionProgress;
          }
          if (other.BranchMissionProgress.Length != 0) {
            BranchMissionProgress = other.BranchMissionProgress;
          }
          if (other.PropertyId.Length != 0) {
            PropertyId = other.PropertyId;
          }
          if (other.Gold != 0) {
            Gold = other.Gold;
          }
          if (other.AdsCount != 0) {
            AdsCount = other.AdsCount;
          }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void MergeFrom(pb::CodedInputStream input) {
          uint tag;
          // ReadTag returns 0 at the end of input, which ends the loop. Fields may come in any
          // order, and a repeated tag overwrites the earlier value.
          while ((tag = input.ReadTag()) != 0) {
          switch(tag) {
              default:
                // A tag with an unknown field number or wire type is skipped and not kept, so such
                // data is lost when the message is written again.
                input.SkipLastField();
                break;
              case 10: {
                Id = input.ReadString();
                break;
              }
              case 18: {
                HadWeaponId = input.ReadString();
                break;
              }
              case 26: {
                HadEquipId = input.ReadString();
                break;
              }
              case 34: {
                WeaponId = input.ReadString();
                break;
              }
              case 42: {
                EquipId = input.ReadString();
                break;
              }
              case 50: {
                ReceivedId = input.ReadString();
                break;
              }
              case 58: {
                MainMissionProgress = input.ReadString();
                break;
              }
              case 66: {
                BranchMissionProgress = input.ReadString();
                break;
              }
              case 74: {
                PropertyId = input.ReadString();
                break;
              }
              case 80: {
                // Case 80 only matches field 10 sent as a varint. The same field number sent with
                // another wire type reaches the default branch.
                Gold = input.ReadInt32();
                break;
              }
              case 88: {
                AdsCount = input.ReadInt32();
                break;
              }
            }
          }
        }

        /// <summary>
        /// The factory gives each parse a fresh empty instance to merge into.
        /// </summary>
        private static readonly pb::MessageParser<ProfileLocalPB> _parser = new pb::MessageParser<ProfileLocalPB>(() => new ProfileLocalPB());
      }
}
