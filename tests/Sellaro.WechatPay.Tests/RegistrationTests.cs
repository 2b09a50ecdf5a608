using Microsoft.Extensions.DependencyInjection;

namespace Sellaro.WechatPay.Tests;

public class RegistrationTests
{
    [Fact]
    public void AddWechatPay_gives_a_client_factory_that_creates_clients()
    {
        // validateScopes makes resolving a scoped service from the root provider throw, hence the
        // scope.
        using var provider = new ServiceCollection().AddWechatPay().BuildServiceProvider(validateScopes: true);
        using var scope = provider.CreateScope();

        var factory = scope.ServiceProvider.GetRequiredService<IWechatPayHttpClientFactory>();

        Assert.IsType<WechatPayHttpClientFactory>(factory);
        Assert.NotNull(factory.CreateClient());
    }
}
