// Reading this attribute (MessageFactory.Initialize does) builds the default tag tables.
[assembly: DictAssemblyInitialize]
