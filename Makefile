# Build and test the game scripts on the engine stand-in (see README).
XUNIT = $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
TESTS = tests/Game.Tests/bin/Debug/net48/Game.Tests.dll
SERVER = stubs/GameServer/bin/Debug/net48/GameServer.exe
export MONO_IOMAP = all
SHELL := /bin/bash

.PHONY: build test server start

build:
	dotnet build tests/Game.Tests/Game.Tests.csproj -nologo -v q

test: build
	mono $(XUNIT) $(TESTS) -noshadow -parallel none | tee /tmp/game-tests.log; \
	status=$${PIPESTATUS[0]}; \
	grep -E 'Total: [0-9]+' /tmp/game-tests.log | tail -1 | \
	  sed -E 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/' | \
	  awk '{ print "tests: " ($$1-$$2-$$3-$$4) " passed, " ($$2+$$3) " failed, " $$4 " skipped" }'; \
	exit $$status

server: build
	mono $(SERVER) data
