/*
 * Models a command that edits a chip's comment text and validates it as it changes. Setting
 * Comment raises a change notification, and the overridden OnPropertyChanged reacts to that name
 * by recomputing IsCommentValid and then refreshing the error state through UpdateError. A comment
 * passes when it holds only ASCII characters and at most 16 of them; a null comment is treated as
 * empty and so counts as valid.
 */
using Agilent.LCDrivers.ChipCube.BusinessObjects.Resources;
using Agilent.LCDrivers.ChipCube.Serializer;

namespace Agilent.LCDrivers.ChipCube.BusinessObjects
{
    public sealed class ChipCubeCommand_EditChipCommentType : DriverBase.DriverBaseBO.CommandBaseType,
                                                              ICommand_EditChipComment
    {
        /// <summary>
        /// Upper bound on comment length, used both in the validity test and as the number filled
        /// into the length error message.
        /// </summary>
        private const int MAX_NUMBER_OF_CHARACTERS = 16;
        private string m_comment;
        private bool m_commentValid;

        public ChipCubeCommand_EditChipCommentType(ChipCubeConfig config)
            : base(config)
        {
        }

        public string Comment
        {
            get
            {
                return m_comment;
            }
            set
            {
                if (m_comment != value)
                {
                    m_comment = value;
                    OnPropertyChanged("Comment");
                }
            }
        }
        public bool IsCommentValid
        {
            get { return m_commentValid; }
            // Private setter: validity is only ever derived from Comment, never assigned by
            // callers.
            private set
            {
                if (m_commentValid != value)
                {
                    m_commentValid = value;
                    OnPropertyChanged("IsCommentValid");
                }
            }
        }

        /// <summary>
        /// Setting IsCommentValid calls this override again with "IsCommentValid", which matches no
        /// case, so the re-entry stops after one level.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            base.OnPropertyChanged(propertyName);
            switch (propertyName)
            {
                case "Comment":
                    // Length < MAX+1 is the same as Length <= 16. A null Comment is checked as
                    // an empty string.
                    IsCommentValid = DriverBase.DriverLibrary.ValidationHelper.ContainsOnlyASCII(Comment ?? string.Empty) 
                        && (Comment ?? string.Empty).Length < (MAX_NUMBER_OF_CHARACTERS+1);
                    UpdateError();
                    break;
            }
        }

        /// <summary>
        /// Must run after IsCommentValid has been updated. A valid comment calls OnClearErrors;
        /// otherwise each failed rule adds its own line, e.g. a 20-character comment containing a
        /// non-ASCII character yields the ASCII message, a newline, then the length message with 16
        /// filled in.
        /// </summary>
        private void UpdateError()
        {
            if(IsCommentValid)
            {
                OnClearErrors();
                return;
            }

            string message = string.Empty;
			if (!DriverBase.DriverLibrary.ValidationHelper.ContainsOnlyASCII(Comment ?? string.Empty))
			{
                message = ChipCubeStatusResources.String_OnlyAscIIValuesValidInComment;
			}

			// Length > 16 is the same bound as the validity test, so a 16-character comment is
			// accepted and a 17-character one gets this message.
			if((Comment ?? string.Empty).Length > MAX_NUMBER_OF_CHARACTERS)
			{
				if (!string.IsNullOrEmpty(message))
				{
					message += System.Environment.NewLine;
				}
				message += string.Format(ChipCubeStatusResources.String_OnlyMaxCharectersInComment, MAX_NUMBER_OF_CHARACTERS);
			}
            
            OnSetError("Comment", message);
        }

        protected override object CreateSerializerObject()
        {
            return new Serializer.ChipCubeCommand_EditChipCommentType();
        }

        protected override void OnCopyFrom(DriverBase.DriverBaseBO.IBusinessObject src)
        {
            base.OnCopyFrom(src);

            ChipCubeCommand_EditChipCommentType castSrc = (ChipCubeCommand_EditChipCommentType)src;
            Comment = castSrc.Comment;
        }

        protected override void OnCopyFromSerializer(object serObj)
        {
            base.OnCopyFromSerializer(serObj);

            Serializer.ChipCubeCommand_EditChipCommentType castObj = (Serializer.ChipCubeCommand_EditChipCommentType)serObj;
            Comment = FromSerString(castObj.Comment);
        }

        protected override void OnCopyToSerializer(object serObj)
        {
            base.OnCopyToSerializer(serObj);

            Serializer.ChipCubeCommand_EditChipCommentType castObj = (Serializer.ChipCubeCommand_EditChipCommentType)serObj;
            castObj.Comment = ToSerString(Comment);
        }
    }
}
