#!/usr/bin/env bash
# Builds everything, serves the shop API stand-in on 127.0.0.1:5080 and runs the tests against it.
set -eu
cd "$(dirname "$0")/.."
dotnet build stubs/Api
dotnet build example
dotnet build tests
dotnet stubs/Api/bin/Debug/net10.0/Api.dll --urls http://127.0.0.1:5080 > /dev/null &
api=$!
trap 'kill $api' EXIT
for i in $(seq 1 100); do
    (echo > /dev/tcp/127.0.0.1/5080) 2> /dev/null && break
    sleep 0.2
done
dotnet test tests --no-build
