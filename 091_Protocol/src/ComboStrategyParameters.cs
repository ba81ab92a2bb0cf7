/*
 * Declares a two-level repeating group. Each ComboStrategyParameters item holds one nested
 * StrategyParameters group, and each item of that group carries a Name and a Value string field.
 * Each item class registers the field tag numbers it owns in FieldTagNums once, and its properties
 * read StaticFields by the position of that tag in the list. Items are built with the tag of the
 * group that contains them. The DataContract attributes let the same objects go through the .NET
 * data contract serializers.
 */
#region Using directives

using QUABETRO;
using System.Collections.Generic;
using System.Runtime.Serialization;

#endregion

namespace Protocol
{
    [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
    public sealed class ComboStrategyParameters :
        Group<ComboStrategyParameters.ComboStrategyParametersItem>
    {
        public ComboStrategyParameters()
            : base(TAGNUM)
        {

        }

        /// <summary>
        /// Gives the base class a new, empty instance of this sealed type rather than of the
        /// generic base.
        /// </summary>
        protected override object NewObject()
        {
            return new ComboStrategyParameters();
        }

       	/// <summary>
       	/// The field number constant is converted to a Tag so it can be handed to the base
       	/// constructors.
       	/// </summary>
       	public static readonly Tag TAGNUM = (Tag)FieldNumbers.ComboStrategyParameters;
       	/// <summary>
       	/// Building an instance during this class's static initialization runs the item's static
       	/// constructor, so its tag list is filled by then.
       	/// </summary>
       	private static ComboStrategyParametersItem item = new ComboStrategyParametersItem();
       	
     	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
        public sealed class ComboStrategyParametersItem :
            GroupItem<ComboStrategyParametersItem>
        {
            static ComboStrategyParametersItem()
            {
                // The Count check inside a lock on the list's SyncRoot keeps the tags from being
                // added twice if the list is already filled.
                lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                {
                    if (FieldTagNums.Count == 0)
                    {
                        // The only tag here is StrategyParameters, so StrategyParametersGroup
                        // reads and writes slot 0.
                        FieldTagNums.AddRange(new List<ushort>
						{
						    FieldNumbers.StrategyParameters,
						});
                    }
                }
            }
            
            /// <summary>
            /// EmitDefaultValue false leaves a null group out of the serialized output, and Order
            /// fixes its place among the members.
            /// </summary>
            [DataMember(EmitDefaultValue = false, Order = 0)]
            public StrategyParameters StrategyParametersGroup
            {
                get { return (StrategyParameters)this.StaticFields[0]; }
                set { this.StaticFields[0] = value; }
            }
            
            /// <summary>
            /// Passes the outer group's tag, not a tag of its own.
            /// </summary>
            public ComboStrategyParametersItem()
                : base(ComboStrategyParameters.TAGNUM)
            {

            }
            
            protected override object NewObject()
            {
                return new ComboStrategyParametersItem();
            }
            
            [DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
            public sealed class StrategyParameters :
                Group<StrategyParameters.StrategyParametersItem>
            {
                public StrategyParameters()
                    : base(TAGNUM)
                {
                    
                }
                
                protected override object NewObject()
                {
                    return new StrategyParameters();
                }
                
       			public static readonly Tag TAGNUM = (Tag)FieldNumbers.StrategyParameters;
       			/// <summary>
       			/// Creating one item here runs StrategyParametersItem's static constructor, as in
       			/// the outer group.
       			/// </summary>
       			private static StrategyParametersItem item = new StrategyParametersItem();
              	
              	[DataContract(Namespace = "http://hts.dorsanex.com/Protocol")]
                public sealed class StrategyParametersItem :
                    GroupItem<StrategyParametersItem>
                {
                    static StrategyParametersItem()
                    {
                        lock (((System.Collections.ICollection)FieldTagNums).SyncRoot)
                        {
                            if (FieldTagNums.Count == 0)
                            {
                                // Name comes before Value, and this order sets the slots 0 and 1
                                // that the two properties below use.
                                FieldTagNums.AddRange(new List<ushort>
						        {
						            FieldNumbers.Name,
						            FieldNumbers.Value,
						        });
                            }
                        }
                    }
                    
                    [DataMember(EmitDefaultValue = false, Order = 0)]
					public QUABETRO.StringField Name
    			    {
    			        get { return (QUABETRO.StringField)this.StaticFields[0]; }
    			        // Writes go through SetStaticFieldValue instead of assigning the array
    			        // slot directly as StrategyParametersGroup does.
    			        set { this.SetStaticFieldValue(0, value); }
    			    }
                    
                    [DataMember(EmitDefaultValue = false, Order = 1)]
					public QUABETRO.StringField Value
    			    {
    			        get { return (QUABETRO.StringField)this.StaticFields[1]; }
    			        set { this.SetStaticFieldValue(1, value); }
    			    }
                    
                    /// <summary>
                    /// Tagged with the nested StrategyParameters group's number, matching the group
                    /// that holds this item.
                    /// </summary>
                    public StrategyParametersItem()
                        : base(ComboStrategyParameters.ComboStrategyParametersItem.StrategyParameters.TAGNUM) 
                    {

                    }
                    
                    protected override object NewObject()
                    {
                        return new StrategyParametersItem();
                    }
                }
            }
        }
	}
}
