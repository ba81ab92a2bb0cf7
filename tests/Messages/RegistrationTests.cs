/*
 * Checks that the three message assemblies register their codes with MessageFactory and that their
 * message classes agree with the tag table. One test walks every type by reflection. The others
 * round-trip nested groups and DynamicComponent values through Package, reading them back by tag
 * name and by FieldNumbers constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using FSArbMessages;
using PairsMessages;
using Protocol;
using QUABETRO;
using Xunit;
using Package = QUABETRO.Package;
using FieldNumbers = Protocol.FieldNumbers;

namespace Cubic.Tests.Messages
{
    public class RegistrationTests
    {
        [Fact]
        public void EachMessageAssemblyRegistersItsCodes()
        {
            // Each code maps to a new instance of its class, with one code taken from each of the
            // Protocol, FSArbMessages and PairsMessages assemblies; an unregistered code such as 1
            // yields null.
            Assert.IsType<QRYMultiAccountANS>(MessageFactory.CreatMessage(QRYMultiAccountANS.MSGCODE));
            Assert.IsType<FSArbTRDTradeOrderANS>(MessageFactory.CreatMessage(FSArbTRDTradeOrderANS.MSGCODE));
            Assert.IsType<QRYPairsTradeInfoANS>(MessageFactory.CreatMessage(QRYPairsTradeInfoANS.MSGCODE));
            Assert.Null(MessageFactory.CreatMessage(1u));
        }

        // Every field a message declares (DataMember Order n holds the n-th tag of its type) must be
        // created with the declared type, or reading a received message fails in the getter.
        [Fact]
        public void EveryDeclaredFieldIsCreatedWithItsDeclaredType()
        {
            var wrong = new List<string>();
            // The three types only pick the assemblies; every type in each of them is inspected.
            foreach (var type in new[] { typeof(CubicLoginREQ), typeof(FSArbTRDOrderREQ), typeof(PairsTradeOrderANS) }.SelectMany(x => x.Assembly.GetTypes()))
            {
                // Open generic types are skipped, because a static field can only be read from a
                // closed type.
                var component = type.ContainsGenericParameters ? null : BaseComponent(type);
                if (component == null) continue;
                // The static constructor is run first so that FieldTagNums is read after the type
                // is initialised.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                // FieldTagNums is a static field of the closed Component<T> base, so each message
                // type has its own list.
                var tags = (List<ushort>)component.GetField("FieldTagNums").GetValue(null);
                foreach (var property in type.GetProperties())
                {
                    var member = (DataMemberAttribute)Attribute.GetCustomAttribute(property, typeof(DataMemberAttribute));
                    // Properties without DataMember, with an Order outside the list, or whose type
                    // is not a FieldBase are passed over rather than reported.
                    if (member == null || member.Order < 0 || member.Order >= tags.Count || !typeof(FieldBase).IsAssignableFrom(property.PropertyType)) continue;
                    var field = ((Tag)tags[member.Order]).CreateField();
                    // The type check is exact, so a derived or sibling field type is reported too.
                    // All mismatches are gathered, so one failure lists every one of them.
                    if (field == null || field.GetType() != property.PropertyType)
                        wrong.Add(type.FullName + "." + property.Name);
                }
            }
            Assert.Empty(wrong);
        }

        private static Type BaseComponent(Type type)
        {
            // Walks up from the direct base and returns the first closed Component<T>, or null
            // when the type does not derive from it.
            for (var t = type.BaseType; t != null; t = t.BaseType)
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Component<>)) return t;
            return null;
        }

        [Fact]
        public void GroupsNestedInGroupItemsComeBack()
        {
            var info = new QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem { ArbitrageNo = 7, PairsName = "p1" };
            info.PairsTradeBatchSerialNosGroup = new QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradeBatchSerialNos();
            info.PairsTradeBatchSerialNosGroup.Add(new QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradeBatchSerialNos.PairsTradeBatchSerialNosItem { BatchSerialNo = 11 });
            info.PairsTradeBatchSerialNosGroup.Add(new QRYPairsTradeInfoANS.PairsTradeInfos.PairsTradeInfosItem.PairsTradeBatchSerialNos.PairsTradeBatchSerialNosItem { BatchSerialNo = 12 });
            var ans = new QRYPairsTradeInfoANS { PairsTradeInfosGroup = new QRYPairsTradeInfoANS.PairsTradeInfos() };
            ans.PairsTradeInfosGroup.Add(info);

            // The nested items go through a full Package write and read, as in the other round
            // trips.
            var back = (QRYPairsTradeInfoANS)new Package(new Package(ans).GetBytes()).Message;

            var item = back.PairsTradeInfosGroup.Single();
            Assert.Equal(7, (int)item.ArbitrageNo);
            Assert.Equal("p1", (string)item.PairsName);
            // The inner group keeps its two items, in order, inside the single outer item.
            Assert.Equal(new long[] { 11, 12 }, item.PairsTradeBatchSerialNosGroup.Select(x => (long)x.BatchSerialNo));
        }

        // The risk reminder 222505 (012 Risk220505) sends the account ID as a string under FutureStkID.
        [Fact]
        public void TheRiskQuerySendsTheAccountUnderFutureStkID()
        {
            var req = new QRYCommonQueryREQ { QueryCode = "222505", ResultID = "00", DynamicComponent = new DynamicComponent() };
            // The tag is built from its name here and read back below through the FieldNumbers
            // constant, so both forms must name the same tag.
            req.DynamicComponent.SetValue((Tag)"FutureStkID", "880001");

            var back = (QRYCommonQueryREQ)new Package(new Package(req).GetBytes()).Message;

            Assert.Equal("880001", back.DynamicComponent.GetValue(FieldNumbers.FutureStkID, null));
        }

        [Fact]
        public void DynamicComponentCarriesFieldsAndGroupsNoMessageDeclares()
        {
            var row = new DynamicGroupItem();
            row.SetValue(FieldNumbers.ResultID, "220501");
            var rows = new DynamicGroup();
            rows.Add(row);
            var ans = new QRYCommonQueryANS { DynamicComponent = new DynamicComponent() };
            ans.DynamicComponent.SetValue(FieldNumbers.QueryCode, "000000");
            // SetField attaches the whole group, which GetDynamicGroup returns after the round
            // trip.
            ans.DynamicComponent.SetField(rows);

            var back = (QRYCommonQueryANS)new Package(new Package(ans).GetBytes()).Message;

            Assert.Equal("000000", back.DynamicComponent.GetValue(FieldNumbers.QueryCode, null));
            // Single fails unless exactly one row comes back.
            Assert.Equal("220501", back.DynamicComponent.GetDynamicGroup().Items.Single().GetValue(FieldNumbers.ResultID, null));
        }
    }
}
