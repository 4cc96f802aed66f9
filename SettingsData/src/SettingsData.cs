/*
 * Defines a named output mode that compares by value on both Name and Mode. It also defines a
 * protobuf-serializable wrapper that copies an OutputOptionsModeList into an array for
 * serialization and rebuilds a list from it afterwards. A null wrapper or missing array
 * deserializes to an empty list, not null.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using ProtoBuf;

namespace SettingsData {
    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true)]
    public class OutputOptionsMode {
        [ProtoMember(1)]
        public string Name { get; set; }
        [ProtoMember(2)]
        public string Mode { get; set; }

        /// <summary>
        /// Checking for the same reference first makes two nulls equal. Exactly one null is
        /// unequal, and otherwise both strings must match.
        /// </summary>
        public static bool operator ==(OutputOptionsMode mode1, OutputOptionsMode mode2) {
            if (ReferenceEquals(mode1, mode2)) {
                return true;
            }

            if (ReferenceEquals(mode1, null) || ReferenceEquals(mode2, null)) {
                return false;
            }

            return mode1.Mode == mode2.Mode && mode1.Name == mode2.Name;
        }

        public static bool operator !=(OutputOptionsMode mode1, OutputOptionsMode mode2) {
            return !(mode1 == mode2);
        }

        public override bool Equals(object obj) {
            OutputOptionsMode o = obj as OutputOptionsMode;
            if(o != null)
                return this == o;
            return false;
        }

        public override int GetHashCode() {
            // Built from the same two fields that equality compares, so equal modes hash alike.
            return (Name + "_" + Mode).GetHashCode();
        }
    }

    [Serializable]
    [ProtoContract(UseProtoMembersOnly = true)]
    public class OutputOptionsModeList_Proto {
        [ProtoMember(1)]
        OutputOptionsMode[] data;
        private OutputOptionsModeList_Proto() {
        }

        /// <summary>
        /// A null list leaves data null.
        /// </summary>
        public OutputOptionsModeList_Proto(OutputOptionsModeList originalList) {
            if (originalList != null)
                this.data = originalList.ToArray();
        }

        public static OutputOptionsModeList ToOutputOptionsModeList(OutputOptionsModeList_Proto deserializedObject) {
            if (deserializedObject == null || deserializedObject.data == null)
                return new OutputOptionsModeList();
            return new OutputOptionsModeList(deserializedObject.data);
        }
    }
}
