// Stand-in for the WeChat Pay v3 API, for tests and the example; no part of the library.
// dotnet run --project stubs/WechatPayApi -- --urls http://127.0.0.1:5080 --merchant-cert merchant.pem
WechatPayApi.WechatPayApiApp.Create(args).Run();
