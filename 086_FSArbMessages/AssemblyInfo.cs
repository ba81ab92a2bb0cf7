// Reading this attribute (QUABETRO.MessageFactory.Initialize does) registers the messages of this assembly.
[assembly: FSArbMessagesInitialize]
