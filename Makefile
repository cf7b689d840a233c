# Build and test the game scripts on the engine stand-in (see README).
XUNIT = $(HOME)/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe
TESTS = tests/Game.Tests/bin/Debug/net48/Game.Tests.dll
SERVER = stubs/GameServer/bin/Debug/net48/GameServer.exe
export MONO_IOMAP = all
# Mono 6.8 can crash on the game's Thread.Abort of its socket threads with the default (preemptive) suspend.
export MONO_THREADS_SUSPEND = hybrid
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

# start: the stand-in server in the background, the game from its first scene on a new data folder with the
# lines of Player/example.txt, then the game again on the same folder (auto-login); the server stops at the end.
PLAYER = Player/bin/Debug/net48/Player.exe
RUN = /tmp/tankgame-run
start:
	dotnet build Player/Player.csproj -nologo -v q && dotnet build stubs/GameServer/GameServer.csproj -nologo -v q
	rm -rf $(RUN); mono $(SERVER) data & server=$$!; \
	for i in $$(seq 50); do (: > /dev/tcp/127.0.0.1/8086) 2>/dev/null && break; sleep 0.2; done; \
	kill -0 $$server 2>/dev/null || { echo "the server did not start (ports in use?)"; exit 1; }; \
	mono $(PLAYER) $(RUN) 90 < Player/example.txt; \
	echo "--- next run on the same data folder: auto-login ---"; \
	echo "wait 38" | mono $(PLAYER) $(RUN) 60; \
	kill $$server
